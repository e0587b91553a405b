/*
 * Base class for tests that drive the game through its user interface. The static constructor runs
 * once per test process: it points GAME_DATA_DIR at a temporary folder named after the process id,
 * then calls Scenes.Register. Each test's constructor then calls Player.Reset, deletes the save
 * file, fixes the random seed and loads scene 0. The helpers send click and type commands to UI
 * objects named by hierarchy path, and read game state through the OperateManager's gameData.
 * Tests in the assembly run one at a time because this state is static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player afresh on scene 0, as example/ builds it, with an empty save folder.
/// </summary>
public abstract class Play
{
    static Play()
    {
        // The folder is set before Scenes.Register runs. Including the process id means two test
        // runs at the same time do not share save data.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "writer-tests-" + Environment.ProcessId));
        Scenes.Register();
    }

    protected Play()
    {
        Player.Reset();
        // Deleting the save means a test never starts from a game that an earlier test left
        // behind.
        File.Delete(SavePath);
        // A fixed seed makes any random outcome repeat the same way on every run.
        UnityEngine.Random.InitState(7);
        SceneManager.LoadScene(0);
    }

    protected static string SavePath => Application.persistentDataPath + "/gameData.json";
    protected static string Click(string path) => Host.Run("click " + path);
    protected static void Type(string path, string text) => Host.Run("type " + path + " " + text);
    protected static void Wait(double seconds) => Player.Run(seconds);
    protected static GameObject Get(string path) => Host.Resolve(path);
    protected static string Text(string path) => Get(path).GetComponent<Text>().text;
    /// <summary>
    /// The null-conditional operator makes a path that resolves to nothing count as hidden instead
    /// of throwing.
    /// </summary>
    protected static bool Shown(string path) => Get(path)?.activeInHierarchy == true;
    protected static OperateManager Om => Get("Operate Manager").GetComponent<OperateManager>();
    protected static GameData Data => Om.gameData;
    /// <summary>
    /// Each mail is its title joined directly to its content. This lets an assertion match a prefix
    /// that runs from the title into the content.
    /// </summary>
    protected static string[] Mails => Data.listEmail.Select(e => e.title + e.content).ToArray();

    protected static void NewGame(string name = "小明")
    {
        Click("Canvas/Start");
        Type("Canvas/PennamePanel/Input", name);
        Click("Canvas/PennamePanel/OK");
        Wait(0.1);
    }

    protected static void Write(string title, params int[] themes)
    {
        Click("Canvas/Bar/Write");
        Type("Canvas/CreatePanel/Title", title);
        foreach (int theme in themes)
        {
            // Each theme number is used as the name of a child object under Themes.
            Click("Canvas/CreatePanel/Themes/" + theme);
        }
        Click("Canvas/CreatePanel/Create");
    }

    /// <summary>
    /// An article of a given quality, through the manager that loading uses too.
    /// </summary>
    protected static Article AddArticle(int quality, bool plagiarize = false, bool makeUp = false)
    {
        // Passes twelve -1 values for the per-account slots. Tests then set chosen slots
        // themselves.
        Om.articleManager.CreateArticle("稿", true, "正常", "", plagiarize, makeUp, quality, false, "无", 0, Enumerable.Repeat(-1, 12).ToArray(), -1);
        // Returns the first list entry, which the tests treat as the article just created.
        return Data.listArticle[0];
    }

    protected static void Open(Article article)
    {
        Click("Canvas/Bar/Articles");
        // The article's row is found by its index in listArticle.
        Click("Canvas/ProductPanel/Content/" + Data.listArticle.IndexOf(article) + "/bg");
    }
}
