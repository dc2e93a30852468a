// One test a job, each through the example as a player would run it.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// B is the dialog's Sì button (answer 2 in Scenes), which starts the quiz; the last wait
    /// leaves the first question for the next command.
    /// </summary>
    private const string QUIZ = Game.TO_CASTLE + "\ntap QuestionBook\nwait 2\nclick DialogPanel B\nwait 2.5";

    // Takes the castle's quiz answering A each time; returns what was shown and how many were right.
    private static (string[] shown, int right) TakeCastleQuiz(string dataFolder)
    {
        // Each of the five rounds takes three commands: the click, a 2.5 s wait after which the
        // grading shows, and a 5 s wait. So question q's click is block 13 + 3q and its grading is
        // block 14 + 3q.
        string commands = QUIZ + string.Concat(Enumerable.Repeat("\nclick QuestionPanel A\nwait 2.5\nwait 5", 5)) + "\nclick InfoPanel A\nwait 4";
        string[] shown = Game.Play(dataFolder, commands);
        // A grading block counts as right when A's row carries #47FF47, the colour the quiz test
        // finds exactly once in each grading.
        int right = shown.Count(block => block.StartsWith("wait 2.5") && Regex.IsMatch(block, @"\[A\].*colour #47FF47"));
        return (shown, right);
    }

    [Fact]
    public void IntroLoadsTheMapOnceBothAnimationsEnd()
    {
        // Both intro clips last 3 s, so the map must not have loaded after 2.9 s but must have
        // loaded after 3.1 s.
        string[] shown = Game.Play(Game.NewDataFolder(), "wait 2.9\nwait 0.2");
        Assert.Contains("scene: Intro,", shown[1]);
        Assert.Contains("scene: Mappa,", shown[2]);
    }

    [Fact]
    public void WelcomeShowsOnceWithTheVolumesTonedDown()
    {
        // The blocks are: 1, the map at 3.5 s before any panel; 2, the welcome at 6.5 s with the
        // music lower; 3, the OK click's sound; 4, the panel closed and the volume restored; 5,
        // five more seconds with no second welcome.
        string[] shown = Game.Play(Game.NewDataFolder(), "wait 3.5\nwait 3\nclick InfoPanel A\nwait 3\nwait 5");
        Assert.Contains("volume: 0.220\n", shown[1]);
        Assert.DoesNotContain("panel:", shown[1]);
        Assert.Contains("panel: InfoPanel", shown[2]);
        Assert.Contains(Constants.MAPPA_INTRO_TEXT.Split('\n')[0], shown[2]);
        Assert.Contains("volume: 0.066\n", shown[2]);
        Assert.Contains("sound: ui-click at volume 0.50", shown[3]);
        Assert.DoesNotContain("panel:", shown[4]);
        Assert.Contains("volume: 0.220\n", shown[4]);
        Assert.DoesNotContain("panel:", shown[5]);
    }

    [Fact]
    public void HoldingPushesThePlayerOnlyWhileTheUIIsIdleAndTheCameraFollows()
    {
        // The first hold comes while the welcome is open and must not move the player. The hold
        // after closing it, at the top middle of the screen, must carry the player more than 3
        // units up without turning it, and the camera must have followed three seconds later.
        string[] shown = Game.Play(Game.NewDataFolder(), "wait 6\nhold 360 1280 1\nclick InfoPanel A\nwait 3\nhold 360 1280 2\nwait 3");
        Vector3 start = Game.Position(shown[1], "player: ");
        Assert.Equal(start.y, Game.Position(shown[2], "player: ").y);
        Vector3 moved = Game.Position(shown[5], "player: ");
        Assert.True(moved.y > start.y + 3, shown[5]);
        Assert.Contains("rotation (0.00, 0.00, 0.00)", shown[5]);
        Assert.True(Game.Position(shown[6], "camera: ").y > start.y + 3, shown[6]);
    }

    [Fact]
    public void PortalShowsItsHintOnceOpensNearbyAndATapEntersIt()
    {
        // The tap in block 6 must not enter while the hint is open. Blocks 9–12 walk more than 3.2
        // units below the portal at y 44.7 and back, which must reopen it without a second hint,
        // and the tap in block 13 enters.
        string[] shown = Game.Play(Game.NewDataFolder(), Game.TO_MAP
            + "\nhold 360 1280 2\nwait 3\ntap Portale Castello Buonconsiglio\nclick InfoPanel A\nwait 3"
            + "\nhold 360 0 1.5\nwait 2\nhold 360 1280 1.5\nwait 2\ntap Portale Castello Buonconsiglio");
        string hint = shown[5];
        Assert.Contains(Constants.MAPPA_PORTAL_HINT_TEXT.Split('\n')[0], hint);
        Assert.Contains("open: Portale Castello Buonconsiglio", hint);
        Assert.Contains("scene: Mappa,", shown[6]);
        Assert.True(Game.Position(shown[10], "player: ").y < 44.7f - 3.2f, shown[10]);
        Assert.DoesNotContain("panel:", shown[12]);
        Assert.Contains("open: Portale Castello Buonconsiglio", shown[12]);
        Assert.Contains("scene: Castello Buonconsiglio,", shown[13]);
    }

    [Fact]
    public void LevelPlayerWalksMirroredCameraKeepsItsEdgesAndTheExitRestoresTheMapPose()
    {
        string[] shown = Game.Play(Game.NewDataFolder(), Game.TO_CASTLE + "\nhold 700 640 2\nhold 0 640 1\nhold 0 640 2\nwait 3");
        // TO_CASTLE has eight commands, so ^6 is the last map block before the tap and gives the
        // pose to return to. ^4 walks right, ^3 turns left, ^2 walks left until the camera stops,
        // and ^1 follows the exit.
        Vector3 mapPose = Game.Position(shown[^6], "player: ");
        Assert.Contains("rotation (0.00, 0.00, 0.00), running", shown[^4]);
        Assert.True(Game.Position(shown[^4], "player: ").x > -2, shown[^4]);
        Assert.True(Game.Position(shown[^4], "camera: ").x > -4.8f, shown[^4]);
        Assert.Contains("rotation (0.00, 180.00, 0.00), running", shown[^3]);
        // The camera's left view edge rests on leftXEdge -10. With the 720 × 1280 screen assumed
        // here, half the view width is 9.2 × 720 / 1280 = 5.175, so x ≈ -4.83.
        Assert.Equal(-10f + 9.2f * 720 / 1280, Game.Position(shown[^2], "camera: ").x, 0.01f);
        Assert.Contains("scene: Mappa,", shown[^1]);
        Assert.Equal(mapPose.y, Game.Position(shown[^1], "player: ").y, 0.05f);
        Assert.DoesNotContain("panel:", shown[^1]);
    }

    [Fact]
    public void QuizAsksFiveQuestionsGradesEachAndSavesTheResult()
    {
        string dataFolder = Game.NewDataFolder();
        (string[] shown, int right) = TakeCastleQuiz(dataFolder);
        string dialog = shown[10];
        Assert.Contains(Constants.DECODE_SCENE_NAME_QUIZ_DIALOG_TEXT[Constants.CASTELLO_BUONCONSIGLIO_SCENE_NAME].Split('\n')[0], dialog);
        Assert.Contains("<i>Vuoi proseguire?</i>", dialog);
        for (int question = 0; question < 5; question++) {
            Assert.Matches(@"\[A\].*colour #FFA500", shown[13 + question * 3]);
            string graded = shown[14 + question * 3];
            Assert.Single(Regex.Matches(graded, "colour #47FF47"));
            Assert.Equal(!Regex.IsMatch(graded, @"\[A\].*colour #47FF47"), Regex.IsMatch(graded, @"\[A\].*colour #FF4747"));
        }
        // The first text line of each shown QuestionPanel is its question, and five different ones
        // must appear.
        Assert.Equal(5, shown.Select(block => Regex.Match(block, @"panel: QuestionPanel.*\n  (.*)").Groups[1].Value).Where(text => text != "").Distinct().Count());
        Assert.Contains(Constants.DECODE_SCENE_NAME_QUIZ_INFO_TEXT[Constants.CASTELLO_BUONCONSIGLIO_SCENE_NAME], shown[27]);
        // Block 29 follows closing the result text of block 27 and must list the castle with the
        // count TakeCastleQuiz found.
        Assert.Contains("Castello Buonconsiglio  " + right + " / 5", shown[29]);
        Assert.True(File.Exists(Path.Combine(dataFolder, "tridentum.dat")));
    }

    [Fact]
    public void StatisticsListEveryLandmarkAndClose()
    {
        // ^3 is the statistics panel on a fresh folder, where every place shows 0 / 0; ^1 follows
        // the OK click.
        string[] shown = Game.Play(Game.NewDataFolder(), Game.TO_MAP + "\ntap StatsIcon\nwait 2\nclick StatsPanel A\nwait 2");
        foreach (string place in Constants.DECODE_SCENE_NAME_PLACE_NAME.Values)
            Assert.Contains("  " + place + "  0 / 0\n", shown[^3]);
        Assert.DoesNotContain("panel:", shown[^1]);
    }

    [Fact]
    public void MainMenuContinuesResetsAtOnceAndCloses()
    {
        string dataFolder = Game.NewDataFolder();
        // The quiz leaves a saved result, so Azzera has something to reset.
        TakeCastleQuiz(dataFolder);
        string[] shown = Game.Play(dataFolder, Game.TO_MAP + "\ntap MainMenuIcon\nwait 2\nclick MainMenuPanel A\nwait 2"
            + "\ntap MainMenuIcon\nwait 2\nclick MainMenuPanel B\nwait 2\ntap MainMenuIcon\nwait 2\nclick MainMenuPanel C\nwait 3\nwait 1");
        Assert.Contains("panel: MainMenuPanel", shown[5]);
        Assert.DoesNotContain("panel:", shown[7]);
        // Esci quits during the 3 s wait, after which Program reads no more lines, so wait 1 never
        // produces a block.
        Assert.StartsWith("wait 3\nApplication.Quit\n", shown[^1]);
        // A new process on the same folder must show 0 / 0, so the reset was saved before
        // quitting.
        string[] restarted = Game.Play(dataFolder, Game.TO_MAP + "\ntap StatsIcon\nwait 2");
        Assert.Contains("Castello Buonconsiglio  0 / 0", restarted[^1]);
    }

    [Fact]
    public void ALaterRunShowsTheSavedResults()
    {
        string dataFolder = Game.NewDataFolder();
        // A second process reads the results the quiz run saved in this folder.
        int right = TakeCastleQuiz(dataFolder).right;
        string[] shown = Game.Play(dataFolder, Game.TO_MAP + "\ntap StatsIcon\nwait 2");
        Assert.Contains("Castello Buonconsiglio  " + right + " / 5", shown[^1]);
    }

    [Fact]
    public void ButtonsClickAndAnswersSoundRightOrWrong()
    {
        string[] shown = Game.Play(Game.NewDataFolder(), QUIZ + "\nclick QuestionPanel A\nwait 2.5");
        Assert.Contains("volume: 0.084, wind 0.195", shown[^1]);
        // The click plays the UI click at half volume before anything else; the grading then plays
        // ui-ok or ui-ko depending on whether A was marked right.
        Assert.StartsWith("click QuestionPanel A\nsound: ui-click at volume 0.50\n", shown[^2]);
        bool right = Regex.IsMatch(shown[^1], @"\[A\].*colour #47FF47");
        Assert.StartsWith("wait 2.5\nsound: " + (right ? "ui-ok" : "ui-ko") + " at volume 1.00\n", shown[^1]);
    }

    [Fact]
    public void OrientationFollowsTheDeviceOnlyOnTheIdleMap()
    {
        // Block 4 turns the idle map landscape and hides the icons, so the tap in block 5 is
        // refused. Block 6 turns back. Blocks 7–10 check that turning while statistics are open
        // keeps portrait. Closing them in blocks 11–12 applies the landscape device. The rest turn
        // inside the castle, which must stay portrait.
        string[] shown = Game.Play(Game.NewDataFolder(), Game.TO_MAP + "\nturn landscape\ntap StatsIcon\nturn portrait\ntap StatsIcon\nwait 2\nturn landscape\nwait 1"
            + "\nclick StatsPanel A\nwait 2\nturn portrait\nhold 360 1280 2\nwait 3\nclick InfoPanel A\nwait 3\ntap Portale Castello Buonconsiglio\nturn landscape\nwait 1");
        Assert.Contains("screen LandscapeLeft", shown[4]);
        Assert.DoesNotContain("icon:", shown[4]);
        Assert.Contains("refused: StatsIcon", shown[5]);
        Assert.Contains("icon: StatsIcon", shown[6]);
        Assert.Contains("screen Portrait", shown[10]);
        Assert.Contains("panel: StatsPanel", shown[10]);
        Assert.Contains("screen LandscapeLeft", shown[12]);
        Assert.Contains("scene: Castello Buonconsiglio, screen Portrait", shown[^1]);
        Assert.Contains("icon: MainMenuIcon", shown[^1]);
    }
}
