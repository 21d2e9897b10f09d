using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game as the start joins it: a fresh data folder (GAME_DATA_DIR), the start's scene, and
/// the start's typed commands. One instance a test (xunit), tests run one at a time.
/// </summary>
public abstract class GameTest
{
    // One level down, so that the talent save the game writes beside the folder stays in the temp folder.
    protected readonly string DataDir = Path.Combine(Directory.CreateTempSubdirectory("game-test-").FullName, "data");

    protected GameTest()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
        Environment.SetEnvironmentVariable("NATIVE_ADS", null);
        Host.Reset();
    }

    /// <summary>
    /// Builds the scene and shows the title. Prefs given as "key=int" are saved first, as an
    /// earlier run would have left them.
    /// </summary>
    protected void Launch(params string[] prefs)
    {
        foreach (string pref in prefs)
        {
            string[] kv = pref.Split('=');
            PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        }
        SceneBuilder.Build();
    }

    /// <summary>
    /// Past the consent screen and the guide level: Play opens the market.
    /// </summary>
    protected void EnterMarket(params string[] prefs)
    {
        Launch(new[] { "FirstStart=1", "GuideState=2" }.Concat(prefs).ToArray());
        Do("click PlayBtn");
    }

    /// <summary>
    /// One typed command; returns what it logged and printed.
    /// </summary>
    protected static string Do(string command) => Commands.Execute(command);

    protected static GameObject Find(string nameOrPath) => Commands.Find(nameOrPath);

    protected static string TextOf(string nameOrPath) => Find(nameOrPath).GetComponent<UnityEngine.UI.Text>().text;

    protected static bool Shown(string nameOrPath) => Find(nameOrPath) != null;
}
