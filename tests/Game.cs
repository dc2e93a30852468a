// Test helpers: run the example as a player would, or load one of its scenes in this process.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // closes the welcome text on the map
    public const string TO_MAP = "wait 6\nclick InfoPanel A\nwait 3";
    // then walks up to the castle's portal, closes its hint and enters
    public const string TO_CASTLE = TO_MAP + "\nhold 360 1280 2\nwait 3\nclick InfoPanel A\nwait 3\ntap Portale Castello Buonconsiglio";

    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        Application.persistentDataPath = NewDataFolder();
        SceneManager.sceneBuilder = Scenes.Build;
    }

    public static string NewDataFolder()
    {
        return Directory.CreateTempSubdirectory("quiz-test").FullName;
    }

    // Runs the example on the data folder; returns what it printed at the start and after each
    // command (that block starts with the command).
    public static string[] Play(string dataFolder, string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(typeof(Scenes).Assembly.Location);
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(dataFolder);
        using Process process = Process.Start(start);
        process.StandardInput.Write(commands + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Split("\n> ");
    }

    // The position printed after the label, e.g. Position(shown, "player: ").
    public static Vector3 Position(string shown, string label)
    {
        Match match = Regex.Match(shown, Regex.Escape(label) + @"\((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)");
        Xunit.Assert.True(match.Success, label + " not in: " + shown);
        return new Vector3(Number(match, 1), Number(match, 2), Number(match, 3));
    }

    private static float Number(Match match, int group)
    {
        return float.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture);
    }

    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        PlayerLoop.Frame();
    }
}
