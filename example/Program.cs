using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part. Builds the scenes, steps frames, turns typed commands into input and button
/// clicks, and prints what the screen would show after each.
/// </summary>
public static class Program
{
    public const float FrameStep = 0.01f;
    private static bool quit;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => quit = true;
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line.Trim()));
        }
    }

    /// <summary>
    /// Loads the first scene, TitleScreen.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScreen");
        Frames(2);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Step(FrameStep);
        }
    }

    /// <summary>
    /// Runs one typed command and gives what the screen shows then. An input or a click is followed by the frame
    /// that takes it and the one that shows it.
    /// </summary>
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var button = Host.objects.FirstOrDefault(o => o.name == line && o.activeInHierarchy)?.GetComponent<Button>();
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Frames((int)Math.Round(seconds / FrameStep));
            return Screen();
        }
        if (new[] { "jump", "down", "gain", "pause" }.Contains(line))
        {
            UnityEngine.Object.FindObjectOfType<Player>()?.gameObject.SendMessage("On" + char.ToUpper(line[0]) + line.Substring(1), new InputValue { isPressed = true });
        }
        else if (button != null)
        {
            button.onClick.Invoke();
        }
        else
        {
            return "unknown command or button: " + line;
        }
        Frames(2);
        return Screen();
    }

    /// <summary>
    /// The scene's name, every UI text and slider value, each active sprite with its position (and its colour
    /// where it is not white), and the sounds played since the last look.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"== {Host.scene}\n");
        foreach (var gameObject in Host.objects.Where(o => o.activeInHierarchy))
        {
            var position = gameObject.transform.position;
            var sprite = gameObject.GetComponent<SpriteRenderer>();
            screen.Append(gameObject.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? $"{gameObject.name}: {text.text}\n" : "")
                .Append(gameObject.GetComponent<Slider>() is Slider slider ? $"{gameObject.name}: {slider.value:0.##}\n" : "")
                .Append(sprite == null ? "" : $"{gameObject.name} at ({position.x:0.00}, {position.y:0.00})"
                    + (sprite.color == Color.white ? "\n" : $" {sprite.color}\n"));
        }
        if (AudioSource.played.Count > 0)
        {
            screen.Append("sounds: " + string.Join(", ", AudioSource.played.Select(s => s.gameObject.name)) + "\n");
            AudioSource.played.Clear();
        }
        return screen.ToString().TrimEnd();
    }
}
