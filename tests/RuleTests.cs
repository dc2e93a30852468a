// The rules the jobs rest on: the UI's one job at a time, a quiz sequence closing the UI,
// grading after the shuffle, shuffles of any length, the tap length, the portals' default
// distances, the quiz declined, and the saved data's allowed types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact sets up its own scene or data folder, drives the game through helper calls that load
/// scenes, run the player loop for a given number of seconds and replay scripted input, and then
/// asserts on what the components or the shown lines report. The waits between steps give panels,
/// animations and scene loads time to finish before the next input or assertion.
/// </summary>
public class RuleTests
{
    [Fact]
    public void UIManagerTakesOneJobAtATimeAndTextsOfOneLine()
    {
        Game.Load(Constants.PALAZZO_THUN_SCENE_NAME);
        UIManager uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
        List<UIJobResultEnum> result = null;
        Action<List<UIJobResultEnum>> done = resultList => result = resultList;
        // Before any job starts, an empty text list, a two-line Info or Dialog and an empty quiz
        // are each refused with false.
        Assert.False(uiManager.Info(done, new List<string>()));
        Assert.False(uiManager.Info(done, new List<string> { "a", "b" }));
        Assert.False(uiManager.Dialog(done, new List<string> { "a", "b" }));
        Assert.False(uiManager.Quiz(done, new List<QuizQuestion>()));
        // Once Open is accepted, the Info and Close that follow are refused while it runs.
        Assert.True(uiManager.Open(done));
        Assert.False(uiManager.Info(done, new List<string> { "a" }));
        Assert.False(uiManager.Close(done));
        // After a second of play the Open job reports through done, so result is set and the
        // status is back to Idle.
        PlayerLoop.Run(1f);
        Assert.NotNull(result);
        Assert.Equal(UIStatusEnum.Idle, uiManager.getStatus());
    }

    [Fact]
    public void AQuizSequenceClosesTheUIBeforeItHandsOnTheResult()
    {
        Game.Load(Constants.PALAZZO_THUN_SCENE_NAME);
        RectTransform background = (RectTransform) GameObject.Find("BackgroundPanel").transform;
        UIInterfaceResult result = null;
        bool closed = false;
        // closed is worked out inside the callback, from the background's offsetMax.x being 9999,
        // so it records the UI's state at the moment the result is handed on.
        UIInterface.Quiz("?", new List<QuizQuestion> { new QuizQuestion(new[] { "?", "a", "b", "c", "d", "1" }) }, "!", quizResult => { result = quizResult; closed = background.offsetMax.x == 9999f; });
        PlayerLoop.Run(2f);
        GameObject.Find("DialogPanel").GetComponent<DialogPanelManager>().ManageAnswer(2);
        PlayerLoop.Run(2f);
        GameObject.Find("QuestionPanel").GetComponent<QuestionPanelManager>().ManageAnswer(1);
        PlayerLoop.Run(8f);
        GameObject.Find("InfoPanel").GetComponent<InfoPanelManager>().ManageAnswer();
        PlayerLoop.Run(2f);
        Assert.Equal(UIInterfaceResultTypeEnum.Quiz, result.getResultType());
        Assert.True(closed);
    }

    [Fact]
    public void QuestionPanelGradesTheButtonThatHoldsTheRightAnswerAfterTheShuffle()
    {
        Game.Load(Constants.PALAZZO_THUN_SCENE_NAME);
        GameObject panel = GameObject.Find("QuestionPanel");
        QuestionPanelManager questionPanel = panel.GetComponent<QuestionPanelManager>();
        // The last string is the right answer's 1-based position: 3 picks "right" among a, b,
        // right, d.
        QuizQuestion question = new QuizQuestion(new[] { "?", "a", "b", "right", "d", "3" });
        // several rounds, since the shuffle decides which button holds the right answer
        for (int round = 0; round < 8; round++) {
            // Even rounds answer right and odd rounds answer wrong, so both grades are checked
            // over the eight rounds.
            bool chooseRight = round % 2 == 0;
            Assert.True(questionPanel.NewQuestion(question));
            int rightButton = 1;
            while (panel.transform.Find("ButtonsPanel").GetChild(rightButton - 1).GetChild(0).GetComponent<Text>().text != "right") rightButton++;
            // A wrong pick is the next button, wrapping at four: 2 gives 3 and 4 gives 1.
            questionPanel.ManageAnswer(chooseRight ? rightButton : rightButton % 4 + 1);
            Assert.Equal(chooseRight ? UIJobResultEnum.OK : UIJobResultEnum.KO, questionPanel.getResult());
            PlayerLoop.Run(8f);
        }
    }

    [Fact]
    public async Task ShuffleEndsOnListsLongerThan255Items()
    {
        List<int> items = Enumerable.Range(0, 300).ToList();
        Task shuffle = Task.Run(() => items.Shuffle());
        // WhenAny returns whichever task ends first, so if the shuffle runs past ten seconds the
        // delay task comes back and Assert.Same fails.
        Assert.Same(shuffle, await Task.WhenAny(shuffle, Task.Delay(10000)));
    }

    [Fact]
    public void APortalPressedLongerThanHalfASecondIsNotEntered()
    {
        Game.Load(Constants.MAPPA_SCENE_NAME);
        GameObject portal = GameObject.Find("Portale Palazzo Thun");
        // The long press comes first: it leaves the map active, so the short press can still find
        // the portal and enter the other scene.
        foreach (float pressed in new[] { 0.6f, 0.1f }) {
            portal.SendMessage("OnMouseDown");
            PlayerLoop.Run(pressed);
            portal.SendMessage("OnMouseUp");
            PlayerLoop.Frame();
            Assert.Equal(pressed < 0.5f ? Constants.PALAZZO_THUN_SCENE_NAME : Constants.MAPPA_SCENE_NAME, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void APortalMissingFromTheDistanceTablesOpensAndHintsAtTheDefaultDistances()
    {
        Game.Load(Constants.MAPPA_SCENE_NAME);
        GameObject player = GameObject.Find("Player");
        GameObject portal = new GameObject("Portale Torre Vanga", typeof(Animator), typeof(MapPortal));
        portal.GetComponent<MapPortal>().targetObject = player;
        // Placed two units from the player, so after 0.1 s the animation flag and the hint list
        // show that the default distances reach this far.
        portal.transform.position = player.transform.position + new Vector3(2f, 0f, 0f);
        PlayerLoop.Run(0.1f);
        Assert.True(portal.GetComponent<Animator>().GetBool("runAnimation"));
        Assert.Contains("Portale Torre Vanga", Core.getShowedPortalHintList());
    }

    [Fact]
    public void DeclinedQuizRestoresTheVolumesAndSavesNothing()
    {
        string dataFolder = Game.NewDataFolder();
        // The script reaches the castle, taps the question book and answers the dialog with A;
        // shown holds the lines reported along the way.
        string[] shown = Game.Play(dataFolder, Game.TO_CASTLE + "\ntap QuestionBook\nwait 2\nclick DialogPanel A\nwait 3");
        Assert.Contains("panel: DialogPanel", shown[^3]);
        Assert.DoesNotContain("panel:", shown[^1]);
        Assert.Contains("volume: 0.280, wind 0.650", shown[^1]);
        Assert.False(File.Exists(Path.Combine(dataFolder, "tridentum.dat")));
    }

    [Fact]
    public void SavedDataHoldingATypeOutsideTheAllowedSetIsRefusedAndTheGameGoesOnWithoutIt()
    {
        string dataFolder = Game.NewDataFolder();
        using (FileStream file = File.Create(Path.Combine(dataFolder, "tridentum.dat")))
            new BinaryFormatter().Serialize(file, new List<Version> { new Version(1, 0) });
        string[] shown = Game.Play(dataFolder, Game.TO_MAP + "\ntap StatsIcon\nwait 2");
        Assert.Contains("Unexpected type in saved data", shown[1]);
        // The stats line with zero counts shows the game carried on with empty progress after
        // refusing the file.
        Assert.Contains("Castello Buonconsiglio  0 / 0", shown[^1]);
    }
}
