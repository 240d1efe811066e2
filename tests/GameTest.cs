using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scene in a save folder of the test's own and starts it, as the host does; the game's
/// output (Debug.Log and the stand-ins' lines) is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected GameMgrHoikuen Mgr;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("hoikuen-test-").FullName;
        Console.SetOut(Log);
        Reload();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected void Reload()
    {
        SceneManager.LoadScene("HoikuenMainScene");
        Headless.RunUntilIdle();
        Mgr = Obj("GameMgr").GetComponent<GameMgrHoikuen>();
    }

    protected static GameObject Obj(string name) => Headless.Objects.Single(o => o.name == name);

    protected static bool Shown(string name) => Obj(name).activeSelf;

    protected static T On<T>(string name) => Obj(name).GetComponent<T>();

    protected static void Settle() => Assert.True(Headless.RunUntilIdle());

    /// <summary>Goes to a scene and presses its buttons, letting each press play out.</summary>
    protected void Press(int scene, params int[] buttons)
    {
        Mgr.ChangingScene(scene);
        foreach (int button in buttons)
        {
            Mgr.Buttoned(button);
            Settle();
        }
    }

    protected void NewGame()
    {
        Mgr.StartButton(true);
        Settle();
    }

    protected void Select(int item)
    {
        Mgr.ItemButton(item);
        Settle();
    }

    /// <summary>Picks up the picture book (item 6) and opens the ending with it.</summary>
    protected void ReachEnding()
    {
        Press(24, 8);
        Select(6);
        Press(5, 1);
    }

    protected void StartMiniGame()
    {
        ReachEnding();
        Press(27, 2, 3);
    }

    protected void Save(params int[] flags)
    {
        ES2.Save(Enumerable.Range(0, 26).Select(flags.Contains).ToArray(), "SaveData?tag=Flags");
        ES2.Save(new int[7], "SaveData?tag=ItemsInt");
        ES2.Save(new int[28], "SaveData?tag=SubSceneIntSave");
    }

    protected static float Alpha(string name) => On<Graphic>(name).color.a;
}
