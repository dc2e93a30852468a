// The rules the jobs rest on: the UI's one job at a time, grading after the shuffle, the tap
// length, the quiz declined, and the saved data's allowed types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void UIManagerTakesOneJobAtATimeAndTextsOfOneLine()
    {
        Game.Load(Constants.PALAZZO_THUN_SCENE_NAME);
        UIManager uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
        List<UIJobResultEnum> result = null;
        Action<List<UIJobResultEnum>> done = resultList => result = resultList;
        Assert.False(uiManager.Info(done, new List<string>()));
        Assert.False(uiManager.Info(done, new List<string> { "a", "b" }));
        Assert.False(uiManager.Dialog(done, new List<string> { "a", "b" }));
        Assert.False(uiManager.Quiz(done, new List<QuizQuestion>()));
        Assert.True(uiManager.Open(done));
        Assert.False(uiManager.Info(done, new List<string> { "a" }));
        Assert.False(uiManager.Close(done));
        PlayerLoop.Run(1f);
        Assert.NotNull(result);
        Assert.Equal(UIStatusEnum.Idle, uiManager.getStatus());
    }

    [Fact]
    public void QuestionPanelGradesTheButtonThatHoldsTheRightAnswerAfterTheShuffle()
    {
        Game.Load(Constants.PALAZZO_THUN_SCENE_NAME);
        GameObject panel = GameObject.Find("QuestionPanel");
        QuestionPanelManager questionPanel = panel.GetComponent<QuestionPanelManager>();
        QuizQuestion question = new QuizQuestion(new[] { "?", "a", "b", "right", "d", "3" });
        // several rounds, since the shuffle decides which button holds the right answer
        for (int round = 0; round < 8; round++) {
            bool chooseRight = round % 2 == 0;
            Assert.True(questionPanel.NewQuestion(question));
            int rightButton = 1;
            while (panel.transform.Find("ButtonsPanel").GetChild(rightButton - 1).GetChild(0).GetComponent<Text>().text != "right") rightButton++;
            questionPanel.ManageAnswer(chooseRight ? rightButton : rightButton % 4 + 1);
            Assert.Equal(chooseRight ? UIJobResultEnum.OK : UIJobResultEnum.KO, questionPanel.getResult());
            PlayerLoop.Run(8f);
        }
    }

    [Fact]
    public void APortalPressedLongerThanHalfASecondIsNotEntered()
    {
        Game.Load(Constants.MAPPA_SCENE_NAME);
        GameObject portal = GameObject.Find("Portale Palazzo Thun");
        foreach (float pressed in new[] { 0.6f, 0.1f }) {
            portal.SendMessage("OnMouseDown");
            PlayerLoop.Run(pressed);
            portal.SendMessage("OnMouseUp");
            PlayerLoop.Frame();
            Assert.Equal(pressed < 0.5f ? Constants.PALAZZO_THUN_SCENE_NAME : Constants.MAPPA_SCENE_NAME, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void DeclinedQuizRestoresTheVolumesAndSavesNothing()
    {
        string dataFolder = Game.NewDataFolder();
        string[] shown = Game.Play(dataFolder, Game.TO_CASTLE + "\ntap QuestionBook\nwait 2\nclick DialogPanel A\nwait 3");
        Assert.Contains("panel: DialogPanel", shown[^3]);
        Assert.DoesNotContain("panel:", shown[^1]);
        Assert.Contains("volume: 0.280, wind 0.650", shown[^1]);
        Assert.False(File.Exists(Path.Combine(dataFolder, "tridentum.dat")));
    }

    [Fact]
    public void SavedDataHoldingATypeOutsideTheAllowedSetIsRefused()
    {
        string dataFolder = Game.NewDataFolder();
        using (FileStream file = File.Create(Path.Combine(dataFolder, "tridentum.dat")))
            new BinaryFormatter().Serialize(file, new List<Version> { new Version(1, 0) });
        Game.Play(dataFolder, "wait 4");
        Assert.Contains("SerializationException: Unexpected type in saved data", Game.errors);
    }
}
