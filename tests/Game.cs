using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install and builds its scene through the example's builders.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        Host.Reset();
        Scenes.Register();
        foreach (var flag in typeof(UISound).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            flag.SetValue(null, false);
        }
        menuScript.currentLevel = 0;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string[] Heard() =>
        Find<UISound>().GetComponent<AudioSource>().played.ConvertAll(clip => clip.name).ToArray();
}
