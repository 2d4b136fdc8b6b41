/*
 * Registers a builder for each of the three scene names with the host, and the frame step runs the
 * one named by LoadScene after clearing the previous scene's objects. Each builder creates
 * GameObjects, adds the game's components, wires their buttons and fills their serialized fields
 * through Set, which writes fields by name with reflection. InGame connects the player and its
 * lanes, the scrolling background, two spawners driven by wave configs, the sounds and the UI, and
 * keeps prefabs under an inactive holder so that only their clones take part in the game. Register
 * must run before the first LoadScene, because the frame step looks the scene name up in
 * Host.scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes that the game loads by name from the game's own classes, with their serialized
/// fields set as a scene file would set them. No art: a sprite is a blank SpriteRenderer.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The keys must match the names given to SceneManager.LoadScene; an unregistered name
        // makes the dictionary indexer throw KeyNotFoundException when the frame step loads it.
        Host.scenes["TitleScreen"] = TitleScreen;
        Host.scenes["InGame"] = InGame;
        Host.scenes["GameOver"] = GameOver;
    }

    private static void TitleScreen()
    {
        Make("ScoreKeeper").AddComponent<ScoreKeeper>();
        var buttons = Make("ButtonManager").AddComponent<ButtonManager>();
        // Play reuses the tryAgain handler; Program.Command finds a button by an active object's
        // exact name, so the typed command must be "Play".
        AddButton("Play", buttons.tryAgain);
        AddButton("Quit", buttons.quitGame);
    }

    private static void GameOver()
    {
        // GameOverUI writes to a text object named GameOverText, which the tests read back by that
        // name.
        Set(Make("GameOverUI").AddComponent<GameOverUI>(), "scoreText", Text("GameOverText"));
        var buttons = Make("ButtonManager").AddComponent<ButtonManager>();
        AddButton("TryAgain", buttons.tryAgain);
        AddButton("Title", buttons.titleScreen);
    }

    /// <summary>
    /// Lanes are 2 apart at heights -2, 0 and 2; the player runs at x -5, and hospitals and viruses come in at
    /// x 7 and 9, scrolling left at 4 a second, so they meet the player about 3 s after they come.
    /// </summary>
    private static void InGame()
    {
        Make("ScoreKeeper").AddComponent<ScoreKeeper>();
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        // Each name is both an AudioManager field and the name of a child object; Screen lists
        // played sounds by object name, so the output shows "jumpSound" when that source plays.
        foreach (var sound in new[] { "fireSound", "jumpSound", "gotHitVirusSound", "gatherBrandSound", "giveBloodSound" })
        {
            Set(audio, sound, Make(sound, parent: audio.gameObject).AddComponent<AudioSource>());
        }
        var buttons = Make("ButtonManager").AddComponent<ButtonManager>();
        // The Pause button is kept in a variable because Player receives it below as pauseButton.
        var pause = AddButton("Pause", buttons.PauseGame);
        AddButton("Resume", buttons.ResumeGame);
        AddButton("Title", buttons.titleScreen);
        AddButton("Quit", buttons.quitGame);

        // The player starts in lane 0 at (-5, -2) with a 1 by 1 box; Shield and Fire are made with
        // size 0, so they get no collider and never send trigger messages.
        var player = Sprite("Player", 1f, null, new Vector3(-5f, -2f, 0f));
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        // layerPoint receives the three lane transforms at x -5 in lane order: heights -2, 0 and
        // 2.
        Set(player.AddComponent<Player>(), "layerPoint", Lanes("Lane", -5f).Select(l => l.transform).ToList(),
            "shieldSprite", Sprite("Shield", 0f, player, player.transform.position),
            "fireEffect", Sprite("Fire", 0f, player, player.transform.position), "pauseButton", pause);

        var background = Sprite("Background", 0f, null);
        // The trigger is a child of the background, so it moves with it; its 1 by 10 box spans all
        // three lanes, so it meets the player whatever lane the player is in.
        var trigger = Make("BackgroundTrigger", parent: background);
        trigger.AddComponent<BoxCollider2D>().size = new Vector2(1f, 10f);
        trigger.AddComponent<BackgroundTrigger>();
        var scrolling = Set(Make("BackgroundControl").AddComponent<BackgroundControl>(), "scrollingBackground", background);

        var prefabs = Make("Prefabs");
        // Objects under an inactive parent count as inactive, so the prefabs get no Awake, Start,
        // Update or trigger messages and FindObjectOfType skips them, while their clones, made
        // without this parent, are active.
        prefabs.SetActive(false);
        var spawnerObject = Make("Spawner");
        var virusSpawner = Make("VirusSpawner");
        var virusPoints = Lanes("VirusLane", 9f);
        Set(virusSpawner.AddComponent<VirusSpawner>(), "layerPoint1", virusPoints[0].transform, "layerPoint2", virusPoints[1].transform,
            "layerPoint3", virusPoints[2].transform, "virus", Prefab<VirusObject>("Virus", 0.8f, prefabs).gameObject,
            "Brand", Prefab<Brand>("ShieldItem", 0.8f, prefabs).gameObject, "normalHomeTown", spawnerObject);

        var hospitalPoints = Lanes("HospitalLane", 7f);
        var scores = new[] { 950, 300, 450 };
        var gauges = new[] { 50, 25, 25 };
        // Hospital lane i gets scores[i] and gauges[i]: lane 0, at height -2, gives 950 and 50,
        // the values the gain test expects.
        var hospitals = Enumerable.Range(0, 3).Select(lane => Set(Prefab<Hospital>("Hospital" + lane, 1.5f, prefabs), "score", scores[lane],
            "gaugeUpPoint", gauges[lane], "layerToSpawn", hospitalPoints[lane]).gameObject).ToList();
        foreach (var hospital in hospitals)
        {
            hospital.tag = "Hospital";
        }

        // Lanes of each wave's hospitals as digits, the hospitals that bring viruses, and how many each brings.
        WaveConfig Wave(float interval, string lanes, int[] triggers, int[] viruses) => Set(ScriptableObject.CreateInstance<WaveConfig>(),
            "objectPrefab", lanes.Select(lane => hospitals[lane - '0']).ToList(), "timeBetweenObjectSpawn", interval,
            "hospitalNumberTriggerVirus", triggers.ToList(), "virusRandomNumber", viruses.ToList());
        // In each wave string, a digit is an index into hospitals, so "0102" spawns hospitals at
        // heights -2, 0, -2 and 2 in turn; a digit other than 0 to 2 makes the list lookup throw.
        Set(spawnerObject.AddComponent<Spawner>(), "timeBetweenWave", 2f, "isLooping", true, "waveConfigList", new List<WaveConfig>
        {
            Wave(1f, "0102", new[] { 1, 3 }, new[] { 1, 2 }),
            Wave(1f, "210", new[] { 0, 2 }, new[] { 1, 1 }),
            Wave(0.8f, "01201", new[] { 2 }, new[] { 2 }),
            Wave(1f, "1021", new[] { 1, 3 }, new[] { 1, 2 }),
            Wave(0.7f, "01210121", new[] { 3, 7 }, new[] { 2, 1 }),
        });

        // The scroll speeds are set on the spawner objects themselves, which are also the parents
        // of the spawned objects' clones, as the first-wave test checks for the shield item.
        Set(Make("UIDisplay").AddComponent<UIDisplay>(), "scoreText", Text("Score"), "lifeText", Text("Life"),
            "powerGauge", Make("PowerGauge").AddComponent<Slider>(), "backgroundScrolling", scrolling,
            "backgroundObject", Scroll(spawnerObject), "backgroundObjectVirus", Scroll(virusSpawner));
    }

    private static GameObject Make(string name, Vector3 position = default, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        // The parent is set before the position, so the position given is a world position,
        // whatever the parent's position.
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.position = position;
        return gameObject;
    }

    private static GameObject[] Lanes(string name, float x)
    {
        // The height is 2 * lane - 2: lane 0 gives -2, lane 1 gives 0 and lane 2 gives 2.
        return Enumerable.Range(0, 3).Select(lane => Make(name + lane, new Vector3(x, 2f * lane - 2f, 0f))).ToArray();
    }

    /// <summary>
    /// A blank sprite, with a box collider of that size unless the size is 0.
    /// </summary>
    private static GameObject Sprite(string name, float size, GameObject parent, Vector3 position = default)
    {
        var sprite = Make(name, position, parent);
        sprite.AddComponent<SpriteRenderer>();
        if (size > 0f)
        {
            // The box is square; a size of 0 or less adds no collider.
            sprite.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        return sprite;
    }

    /// <summary>
    /// Prefabs are kept under one inactive holder.
    /// </summary>
    private static T Prefab<T>(string name, float size, GameObject holder) where T : MonoBehaviour, new()
    {
        // Because the holder is inactive, the Awake that AddComponent would send is skipped;
        // Instantiate sends Awake to each clone instead.
        return Sprite(name, size, holder).AddComponent<T>();
    }

    private static BackgroundObject Scroll(GameObject gameObject)
    {
        // 4 a second is the speed behind the InGame timing: a hospital at x 7 reaches the player
        // at x -5 after 12 / 4 = 3 s.
        return Set(gameObject.AddComponent<BackgroundObject>(), "scrollSpeed", 4f);
    }

    private static TextMeshProUGUI Text(string name)
    {
        return Make(name).AddComponent<TextMeshProUGUI>();
    }

    private static Button AddButton(string name, Action onClick)
    {
        var button = Make(name).AddComponent<Button>();
        // Clicking the button calls the handler directly, with no frame in between;
        // Program.Command then steps two frames.
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The host's deserializer: sets serialized fields by name, given as name and value pairs.
    /// </summary>
    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Pairs are read as name then value: an odd count ends with an
            // IndexOutOfRangeException, a name with no such instance field on the runtime type
            // gives null and a NullReferenceException, and a value of the wrong type makes
            // SetValue throw ArgumentException.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
        return target;
    }
}
