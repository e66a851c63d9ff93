/*
 * Checks the example's printed lines against values traced by hand, one script per test. Static
 * state outlives a test, so several tests set or reset it before playing and undo what they
 * change.
 */
using System;
using System.IO;
using System.Reflection;
using BrireLio.EasyMonetizer;
using UnityEngine;
using Xunit;

// Each test runs the example as a user does and reads what it prints. The tests stand in one
// class, so they run one at a time: the stand-ins keep static state.
public class GameTests
{
    /// <summary>
    /// Each test saves to a fresh temporary folder; GDK_SaveLoad reads the path on each call, but
    /// SaveData.Instance, loaded once, stays in memory.
    /// </summary>
    public GameTests() => Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;

    static string Play(string name, string track)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The args array is wrapped in an object array because the entry point takes a single
        // string[] parameter.
        Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new[] { name, track } });
        return output.ToString();
    }

    [Fact]
    public void CamTargetClosesATenthOfTheGapPerFrameAt60Fps() =>
        Assert.Contains("one frame: (-9.00, 0.00, 4.50)", Play("ann", "1"));

    [Fact]
    public void DontDestroyKeepsOnlyItsObjectAcrossASceneLoad() =>
        Assert.Contains("Kept: GameManager True, TopBar False", Play("ann", "1"));

    [Fact]
    public void ChangeSceneFadesToBlackLoadsTheSceneAndFadesBack() =>
        Assert.Contains("Frame 30: fade 1.00, scene Menu\nFrame 45: fade 0.53, scene Race\nFrame 60: fade 0.03, scene Race\nFrame 61: fade 0.00", Play("ann", "1"));

    [Fact]
    public void NameDialogRejectsAnEmptyNameAndStoresOthersInUpperCase()
    {
        // Reset because SaveData.Instance is static and may keep a name from an earlier test.
        SaveData.Instance.PlayerName = "";
        Assert.Contains("Name \"\": dialog open True, invalid-name dialog open True, shown \"\"", Play("", "1"));
        Assert.Equal("", GDK_SaveLoad.LoadProgress().PlayerName);
        Assert.Contains("Name \"ann\": dialog open False, invalid-name dialog open False, shown \"ANN\"", Play("ann", "1"));
        Assert.Equal(("ANN", "ANN"), (GDK_SaveLoad.LoadProgress().PlayerName, PlayerPrefs.GetString("PlayerName")));
        // Once a name is stored, an empty name no longer leaves the dialog open and ANN stays
        // shown.
        Assert.Contains("Name \"\": dialog open False, invalid-name dialog open False, shown \"ANN\"", Play("", "1"));
    }

    [Fact]
    public void OutfitterShowsOnlyTheSlotInHand() =>
        Assert.Contains("Weapon 0: on: [Sword Hands]; weapon 1: on: [Bow Hands]", Play("ann", "1"));

    [Fact]
    public void RootMotionIsOffWhileTheStatePlays() =>
        Assert.Contains("Root motion on state enter: False, on exit: True", Play("ann", "1"));

    [Fact]
    public void SkinnedMeshCombinerMergesTheMeshesOfTheFirstMaterial() =>
        Assert.Contains("Merged: vertices (0.00, 0.00, 0.00) (0.00, 1.00, 0.00) (0.00, 1.00, 0.00) (0.00, 2.00, 0.00), " +
            "bones [Hip Spine Head], bone indices 0 1 1 2, material shared True, on: [Body Cloak]", Play("ann", "1"));

    [Fact]
    public void TopBarRewardsACompletedVideoWhileEnabledAndOpensTheStore()
    {
        PlayerPrefs.SetInt("Currency", 100);
        // 100 coins before and 350 after one watched video: 250 per video.
        Assert.Contains("Coins 100, video button shown True; video watched: coins 350; store open True", Play("ann", "1"));
        // This video plays after the run's top bar got OnDisable; the next run still starting at
        // 350 shows it paid nothing.
        EasyMonetizer.Instance.ShowRewardedVideoAd(0);
        EasyMonetizer.Instance.videoLoaded = false;
        Assert.Contains("Coins 350, video button shown False; video watched: coins 350", Play("ann", "1"));
        EasyMonetizer.Instance.videoLoaded = true;
    }

    [Fact]
    public void TrackActivatorTurnsOnTheChosenTrackOnly()
    {
        Assert.Contains("Track 1: skybox Skybox1, on: [Road1]", Play("ann", "1"));
        Assert.Contains("Track 2: skybox Skybox2, on: [Road2 Particle1 Particle2]", Play("ann", "2"));
        // Cleared so the skybox printed for track 3 is not the one the track 2 run left.
        RenderSettings.skybox = null;
        Assert.Contains("Track 3: skybox , on: []", Play("ann", "3"));
    }

    [Fact]
    public void TrackDeactivatorTurnsBothTracksOff() => Assert.Contains("Menu: roads on: []", Play("ann", "1"));
}
