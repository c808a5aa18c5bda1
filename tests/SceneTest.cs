using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its few objects as a scene of its own; the game's six build indices load empty scenes,
/// so that a test can see which one a script loads. The splash scene's ads and store live for the run.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        string[] names = { "Splash", "MainMenu", "LevelSelection", "GunSelection", "Gameplay", "CharacterSelection" };
        for (int i = 0; i < names.Length; i++)
        {
            Engine.AddScene(i, names[i], () => { });
        }
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quit = false;
        Application.platform = RuntimePlatform.Android;
        UnityPurchasing.approvePurchases = false;
        Preferences.Instance.RemoveAds = 0;
        if (Purchaser.Instance == null)
        {
            ConsoliAds ads = Go().AddComponent<ConsoliAds>();
            ads.productName = "Mobile Shooter";
            ads.supportEmail = "support@example.com";
            Go().AddComponent<Purchaser>().inappsIds = Enumerable.Range(0, 8).Select(i => new InappsIds { Id = "product" + i }).ToArray();
        }
    }

    protected static int ActiveScene { get { return SceneManager.GetActiveScene().buildIndex; } }

    /// <summary>Loads the objects that build makes as that scene (9 by default) and runs its first frame.</summary>
    protected static void Load(Action build, int buildIndex = 9)
    {
        Engine.AddScene(buildIndex, "Test", build);
        Engine.Load(buildIndex);
        Engine.Frame();
    }

    protected static string Printed(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Go(string name = "", bool active = true, Component parent = null, Vector3 position = default(Vector3))
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent == null ? null : parent.transform, false);
        g.transform.position = position;
        g.SetActive(active);
        return g;
    }

    protected static T Add<T>(bool active = true, Component parent = null) where T : Component, new()
    {
        return Go(typeof(T).Name, active, parent).AddComponent<T>();
    }

    protected static Text Txt(Component parent = null) { return Add<Text>(true, parent); }

    protected static Image Img(Component parent = null)
    {
        Image image = Add<Image>(true, parent);
        image.sprite = new Sprite { name = "art" };
        return image;
    }
}
