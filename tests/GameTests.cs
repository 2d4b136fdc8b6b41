/*
 * Plays the game through Program's typed commands and checks the results on Host, on named objects
 * and on the game's components. The constructor runs before each test: it loads TitleScreen and
 * clicks Play, whose second frame builds InGame, so each test starts with a fresh InGame scene.
 * Host's lists and Time are static, so it is the scene load that clears the objects of the test
 * before, apart from any kept by DontDestroyOnLoad. Waits are counted in 0.01 s frames, so "wait
 * 0.5" steps 50 frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

/// <summary>
/// Drives the scenes that example/ builds, with its typed commands, one test a job of shared/design.md.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Start();
        Command("Play");
    }

    /// <summary>
    /// First also finds inactive objects, such as the prefabs under the Prefabs holder, and throws
    /// when no object has the name.
    /// </summary>
    private static GameObject Find(string name) => Host.objects.First(o => o.name == name);
    private static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    private static float Gauge => Find("PowerGauge").GetComponent<Slider>().value;
    private static Player Player => UnityEngine.Object.FindObjectOfType<Player>();
    private static UIDisplay UI => UnityEngine.Object.FindObjectOfType<UIDisplay>();
    /// <summary>
    /// The clone has no parent, so it is active, and its box overlaps the player's box at the next
    /// frame's trigger check.
    /// </summary>
    private static GameObject Spawn(string prefab) => UnityEngine.Object.Instantiate(Find(prefab), Player.transform.position, default);

    [Fact]
    public void PlayStartsTheGameAndQuitEndsIt()
    {
        Assert.Equal("InGame", Host.scene);
        // The tuple compares score, lives and gauge in one assertion.
        Assert.Equal(("0 cc", "3", 0f), (Text("Score"), Text("Life"), Gauge));
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Command("Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void JumpAndDownMoveOneLaneWithinTheThreeLanes()
    {
        Command("wait 0.5");
        Assert.Contains("jumpSound", Command("jump"));
        Assert.True(Player.GetComponent<Animator>().GetBool("isJump"));
        // A second jump while the first is under way plays no jump sound; a second later the
        // player is in the middle lane at height 0.
        Assert.DoesNotContain("jumpSound", Command("jump"));
        Command("wait 1");
        Assert.Equal(0f, Player.transform.position.y);
        Command("jump");
        Command("wait 1");
        // From the top lane, a jump plays no sound and the player stays at height 2.
        Assert.DoesNotContain("jumpSound", Command("jump"));
        Command("wait 1");
        Assert.Equal(2f, Player.transform.position.y);
        Command("down");
        Command("wait 1");
        Assert.Equal(0f, Player.transform.position.y);
        Assert.False(Player.GetComponent<Animator>().GetBool("isJump"));
    }

    [Fact]
    public void GainAtAHospitalScoresOnce()
    {
        Command("wait 2");
        // At 2 s the first hospital has not yet reached the player, so gain scores nothing; 0.9 s
        // later it overlaps and gives lane 0's 950 and 50, greying the hospital.
        Command("gain");
        Assert.Equal("0 cc", Text("Score"));
        Command("wait 0.9");
        Assert.Contains("giveBloodSound", Command("gain"));
        Assert.Equal(("950 cc", 50f), (Text("Score"), Gauge));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Find("Hospital0(Clone)").GetComponent<SpriteRenderer>().color);
        Command("gain");
        Assert.Equal("950 cc", Text("Score"));
        Command("jump");
        Command("wait 1.5");
        Assert.Equal("950 cc", Text("Score"));
        UI.addScore(300);
        // 950 + 300 = 1250 cc is shown as 1 litre and 250 cc.
        Assert.Equal("1L 250cc", Text("Score"));
    }

    [Fact]
    public void AFullGaugeGoesBerserkForAboutThreeSeconds()
    {
        // The three scroll speeds are taken before the gauge fills, so the test can check that
        // they are multiplied by 1.5 during berserk and restored afterwards.
        var speeds = Speeds();
        float[] Speeds() => new[] { Find("BackgroundControl").GetComponent<BackgroundControl>().scrollSpeed,
            Find("Spawner").GetComponent<BackgroundObject>().scrollSpeed, Find("VirusSpawner").GetComponent<BackgroundObject>().scrollSpeed };
        UI.gaugeModify(100);
        Assert.Contains("fireSound", Command("wait 0.5"));
        Assert.True(Player.isBerserk && Find("Fire").activeSelf);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), Player.GetComponent<SpriteRenderer>().color);
        Assert.Equal(speeds.Select(s => s * 1.5f), Speeds());
        Command("wait 2");
        Assert.True(Player.isBerserk);
        Command("wait 0.5");
        Assert.False(Player.isBerserk || Find("Fire").activeSelf);
        Assert.Equal((0f, Color.white), (Gauge, Player.GetComponent<SpriteRenderer>().color));
        Assert.Equal(speeds, Speeds());
    }

    [Fact]
    public void AVirusTakesALifeThenBlinksAndTheLastLifeEndsTheGame()
    {
        UI.gaugeModify(50);
        var virus = Spawn("Virus");
        Assert.Contains("gotHitVirusSound", Command("wait 0.05"));
        // With the gauge at 50, a hit takes one life and brings the gauge to 30, and the virus
        // clone is destroyed.
        Assert.Equal(("2", 30f), (Text("Life"), Gauge));
        Assert.DoesNotContain(virus, Host.objects);
        Spawn("Virus");
        // A virus spawned just after a hit takes no life; one spawned 1.2 s after the hit takes
        // the second life, and the last life ends the game.
        Command("wait 0.5");
        Assert.Equal("2", Text("Life"));
        Command("wait 0.7");
        Spawn("Virus");
        Command("wait 1.2");
        Assert.Equal("1", Text("Life"));
        Spawn("Virus");
        Command("wait 0.05");
        Assert.Equal("GameOver", Host.scene);
    }

    [Fact]
    public void TheShieldItemAbsorbsOneVirus()
    {
        var item = Spawn("ShieldItem");
        // Picking up the shield item destroys it and shows the Shield child; the next virus takes
        // no life but removes the shield, and the one after it takes a life.
        Assert.Contains("gatherBrandSound", Command("wait 0.05"));
        Assert.True(Find("Shield").activeSelf);
        Assert.DoesNotContain(item, Host.objects);
        Spawn("Virus");
        Command("wait 0.05");
        Assert.Equal("3", Text("Life"));
        Assert.False(Find("Shield").activeSelf);
        Spawn("Virus");
        Command("wait 0.05");
        Assert.Equal("2", Text("Life"));
    }

    [Fact]
    public void TheFirstWaveBringsHospitalsVirusesAndAShieldItem()
    {
        Command("wait 4.1");
        var hospitals = Host.objects.Where(o => o.GetComponent<Hospital>() != null && o.activeInHierarchy).Select(o => o.transform.position).ToList();
        // 4.1 s in, the first wave's hospitals stand in lanes 0, 1, 0 and 2; spawned 1 s apart and
        // scrolling at 4 a second, they are about 4 apart in x.
        Assert.Equal(new[] { -2f, 0f, -2f, 2f }, hospitals.Select(p => p.y));
        // Because of Skip(1), hospitals[i] is the hospital spawned before p, so each gap is
        // checked against its predecessor.
        Assert.All(hospitals.Skip(1), (p, i) => Assert.Equal(4f, p.x - hospitals[i].x, 0.2f));
        var viruses = Host.objects.Where(o => o.GetComponent<VirusObject>() != null && o.activeInHierarchy).Select(o => o.transform.position).ToList();
        // The first wave's triggers at hospitals 1 and 3 bring 1 and 2 viruses, 3 in all; the test
        // expects the last two to be in different lanes.
        Assert.Equal(3, viruses.Count);
        Assert.NotEqual(viruses[1].y, viruses[2].y);
        Assert.Equal(Find("Spawner").transform, Find("ShieldItem(Clone)").transform.parent);

        // Waves of two hospitals: the first with a virus trigger at its first hospital only, the next with none.
        WaveConfig Wave(params int[] triggers) => Scenes.Set(ScriptableObject.CreateInstance<WaveConfig>(), "objectPrefab",
            new[] { Find("Hospital0"), Find("Hospital0") }.ToList(), "hospitalNumberTriggerVirus", triggers.ToList(), "virusRandomNumber", triggers.ToList());
        // This spawner is made after the scene load, so it belongs to the current scene and starts
        // on the next frame; its spawned objects are counted by parent.
        var spawner = Scenes.Set(new GameObject("OtherSpawner").AddComponent<Spawner>(), "waveConfigList", new List<WaveConfig> { Wave(0), Wave() });
        Command("wait 3.5");
        Assert.Equal(4, Host.objects.Count(o => o.transform.parent == spawner.transform));
    }

    [Fact]
    public void TheBackgroundSnapsBackWhenItsTriggerMeetsThePlayer()
    {
        Command("wait 3");
        // The trigger's box meets the player's box only while the background's x is within 1 of
        // -5, so it can touch at 4.5 s but not at 3 s; -0.5 at 4.5 s shows the background has
        // moved back.
        Assert.Equal(-3f, Find("Background").transform.position.x, 0.1f);
        Command("wait 1.5");
        Assert.Equal(-0.5f, Find("Background").transform.position.x, 0.1f);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndTitleResetsTheScore()
    {
        Command("wait 1");
        UI.addScore(950);
        var paused = Command("pause");
        // Pause brings the time scale to 0, so after 2 s of frames the screen is the same text;
        // after Resume it changes.
        Assert.Equal(paused, Command("wait 2"));
        Command("Resume");
        Assert.NotEqual(paused, Command("wait 0.5"));
        Command("Pause");
        Command("Title");
        Assert.Equal("TitleScreen", Host.scene);
        // After Title, the time scale is back to 1 and the score is reset, though the game was
        // left while paused with 950 scored.
        Assert.Equal((1f, 0), (Time.timeScale, UnityEngine.Object.FindObjectOfType<ScoreKeeper>().playerScore));
    }

    [Fact]
    public void GameOverShowsTheBloodGivenAndTryAgainStartsAfresh()
    {
        UI.addScore(2350);
        // Taking 3 lives from 3 ends the game; 2350 cc is shown as 2 litres and 350 cc.
        UI.modifyLife(-3);
        Command("wait 0.05");
        Assert.Contains("2L 350cc blood", Text("GameOverText"));
        Assert.Contains("15 life", Text("GameOverText"));
        Command("TryAgain");
        Assert.Equal(("InGame", "0 cc", "3"), (Host.scene, Text("Score"), Text("Life")));
        // After TryAgain, exactly one active ScoreKeeper is expected, and a game over with no
        // score shows "Try to play again".
        Assert.Single(Host.objects, o => o.GetComponent<ScoreKeeper>() != null && o.activeInHierarchy);
        UI.modifyLife(-3);
        Command("wait 0.05");
        Assert.Contains("Try to play again", Text("GameOverText"));
        Command("Title");
        Assert.Equal("TitleScreen", Host.scene);
    }
}
