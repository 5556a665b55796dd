/*
 * Turns typed lines into simulated input for the scene that Start loads. Run splits a line into
 * words and passes the first word to a click, mouse move, button press, wait or look, and it
 * prints the command list when parsing or indexing fails. Click, move and a successful press each
 * run one fixed frame after their input. Wait runs as many frames as its seconds cover, and look
 * only prints. Each frame goes through Frame, which adds deltaTime to the current Level's Time,
 * and Status later reads that same Level. Start registers the scene builder before it loads the
 * scene and runs the first frame.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's part: typed commands become frames, clicks and button presses (a press runs the frame it happens in).
public static class Host
{
    /// <summary>
    /// One simulated frame, in seconds. The wait command converts seconds to frames with it, so
    /// wait 1 gives 50 frames.
    /// </summary>
    const float FrameSeconds = 0.02f;

    // Loads the first scene and runs the frame that first shows it; a setup may change its numbers before that.
    public static void Start(string scene, Action<Level> setup = null)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        setup?.Invoke(Scenes.Current);
        Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // RemoveEmptyEntries leaves an empty array for a blank line, so FirstOrDefault gives
            // null and nothing happens.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "press":
                    // The remaining words are joined again, so a button name that contains spaces
                    // still matches.
                    Press(string.Join(" ", words.Skip(1)));
                    break;
                case "click":
                    // A missing coordinate throws IndexOutOfRangeException and a non-number throws
                    // FormatException. Both reach the usage line below, and no frame runs.
                    Engine.Click(Number(words[1]), Number(words[2]));
                    Frame();
                    break;
                case "move":
                    Engine.MoveMouse(Number(words[1]), Number(words[2]));
                    Frame();
                    break;
                case "wait":
                    // A zero, negative or very short duration rounds to zero or less, so the loop
                    // runs no frames.
                    for (int i = (int)Math.Round(Number(words[1]) / FrameSeconds); i > 0; i--)
                    {
                        Frame();
                    }
                    break;
                case "look":
                    Look();
                    break;
                default:
                    // An unknown word is thrown as a FormatException so that it shares the usage
                    // message.
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Commands: press NAME, click X Y, move X Y, wait SECONDS, look, Quit");
        }
    }

    /// <summary>
    /// The invariant culture makes 0.5 parse with a dot whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Frame()
    {
        Engine.Frame(FrameSeconds);
        // The level clock sums whatever deltaTime the engine frame left, and Status prints that
        // sum.
        Scenes.Current.Time += Time.deltaTime;
    }

    static void Press(string name)
    {
        // Takes the first object in Engine.Objects order that has a Button with exactly this name.
        // Inactive objects are searched too, so the next check can report them.
        Button button = Engine.Objects.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name);
        if (button == null)
        {
            Console.WriteLine("No button " + name);
        }
        else if (!button.gameObject.activeInHierarchy || !button.interactable)
        {
            // An interactable but inactive button reports "not active". A non-interactable button
            // reports "not interactable" whether it is active or not.
            Console.WriteLine(name + " is not " + (button.interactable ? "active" : "interactable"));
        }
        else
        {
            // The button is selected before its listeners run, so they see it as the event
            // system's selection, as with a real click.
            EventSystem.current.SetSelectedGameObject(button.gameObject);
            button.onClick.Invoke();
            Frame();
        }
    }

    static void Look()
    {
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
            Image image = g.GetComponent<Image>();
            TextMeshProUGUI text = g.GetComponent<TextMeshProUGUI>();
            // Only drawn things are listed. Active objects without a sprite renderer, image or
            // text are skipped.
            if (renderer == null && image == null && text == null)
            {
                continue;
            }
            string line = $"{g.name} {g.transform.position} tag {g.tag} layer {g.layer}";
            line += renderer != null ? $" sprite {renderer.sprite?.name ?? "none"}" : "";
            // The colour is printed only when it is not white.
            line += image != null ? $" fill {image.fillAmount:0.00}" + (image.sprite != null ? $" sprite {image.sprite.name}" : "") + (image.color.Equals(Color.white) ? "" : $" color {image.color}") : "";
            line += text != null ? $" text \"{text.text}\"" : "";
            Console.WriteLine(line);
        }
    }

    public static string Status()
    {
        Level level = Scenes.Current;
        string status = $"[{SceneManager.GetActiveScene().name}] time {level.Time:0.0}s";
        // Only gameplay levels have a Spawner. In the main menu the line holds just the scene name
        // and the time.
        if (level.Spawner != null)
        {
            status += $" | fed {level.Spawner.catsFed}/{level.Spawner.numOfCatsToFeed}, spawned {level.Spawner.CurrentCatsSpawned}";
            status += $" | score {level.Bar.Score} | clean {level.Bar.cleanlinessImage.fillAmount:0.00}";
            // WIN is checked first, so if both screens were active only WIN would show.
            status += level.Result.GameWinScreen.activeSelf ? " | WIN" : level.Result.GameLoseScreen.activeSelf ? " | LOSE" : "";
        }
        return status;
    }
}
