/*
 * Base class for the menu tests. Its constructor sends console output into a buffer that Log
 * reads, and resets the purchase, advert and banner statics that an earlier test may have changed.
 * Start makes PlayerPrefs reload from a temporary data folder, applies the test's prefs, starts
 * the program and runs one 0.02-second step. Run passes text lines to Program.Run, and Dispose
 * restores standard output and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's scene afresh, with a fresh data folder, and drives it as the start does.
public abstract class Game : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();

    protected Game()
    {
        Console.SetOut(output);
        UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
        UnityEngine.Advertisements.Advertisement.isSupported = true;
        typeof(AdMobBannerMe).GetField("banner", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(AdMobBannerMe).GetField("counter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    }

    // Loads the scene with prefs set beforehand, as a saved game would hold them, and runs its first frame.
    protected void Start(RuntimePlatform platform = RuntimePlatform.Android, Action prefs = null)
    {
        // Reading prefs under a folder that holds none makes the next read, under data, reload
        // from disk, so a second Start in the same test keeps only what was saved to the file.
        Application.persistentDataPath = "/nonexistent";
        _ = PlayerPrefs.all;
        Application.persistentDataPath = data;
        prefs?.Invoke();
        Program.Start(platform, data);
        typeof(AppList).GetField("url", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AppList.Instance, "file://" + data + "/catalog/");
        Run("wait 0.02");
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected string Log => output.ToString();
    protected static T Get<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>().First();
    protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    protected static bool Shown(Component c) => c.gameObject.activeInHierarchy;
    protected static GoogleMobileAdBanner Banner => (GoogleMobileAdBanner)typeof(AdMobBannerMe).GetField("banner", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    protected static void Play()
    {
        Run("call MainMenu OnClickPlay", "wait 1");
        Assert.True(GameMenu.Instance.isStartGame);
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(data, true);
    }
}
