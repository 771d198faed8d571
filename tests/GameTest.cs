using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine: no objects, scenes or saved values.</summary>
public abstract class GameTest {
    protected GameTest()
    {
        Host.Reset();
        GameManager.i = null;
        Scenes.Register();
    }

    /// <summary>The lobby, loaded as the game loads it, over a saved game of "key=value" pairs.</summary>
    protected static StageBtn_Toggle Lobby(params string[] saved)
    {
        foreach (string pair in saved)
        {
            PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
        }
        SceneManager.LoadSceneAsync("Game2");
        Host.Run(0.1f);
        return GameManager.i.stageBtn;
    }

    protected static T Find<T>()
    {
        return Scenes.root.GetComponentsInChildren<T>().First();
    }

    /// <summary>A component on a new object, inactive so that its fields can be set before it wakes.</summary>
    protected static T Make<T>(string name = "Test") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static T Part<T>(Component owner, string name = "Part") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(owner.transform);
        return go.AddComponent<T>();
    }

    protected static int Gem { get { return PlayerPrefs.GetInt("gem"); } }

    protected static int Now { get { return GameManager.i.GetUnixTime(); } }
}
