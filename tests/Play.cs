using System.IO;
using UnityEngine;

// Builds a scene through the host's scene code and plays it with the host's commands.
static class Play
{
    // The setup sets the host's numbers before the scene's first frame starts it.
    public static Level Load(string scene, System.Action<Level> setup = null)
    {
        // A fixed seed keeps spawn sides and random timings the same on every run.
        Random.InitState(7);
        Time.timeScale = 1;
        // Output while loading is dropped; each Do returns only what its own commands wrote.
        System.Console.SetOut(TextWriter.Null);
        Host.Start(scene, setup);
        return Scenes.Current;
    }

    public static string Do(params string[] commands)
    {
        var output = new StringWriter();
        System.Console.SetOut(output);
        foreach (string command in commands)
        {
            Host.Run(command);
        }
        // Output between Do calls is dropped.
        System.Console.SetOut(TextWriter.Null);
        return output.ToString();
    }

    // A bowl set out from its toolbar button.
    public static GameObject Bowl(string button, float x, float y)
    {
        Do("press " + button, $"click {x} {y}");
        return At(x, y);
    }

    // The object whose collider holds the point, as a click there would find it.
    public static GameObject At(float x, float y) => Physics2D.Raycast(new Vector2(x, y), Vector2.zero).collider?.gameObject;

    public static GameObject Make(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    public static string Sprite(GameObject g) => g.GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// A red channel below 1 means the button is tinted as selected.
    /// </summary>
    public static bool Grey(string button) => GameObject.Find(button).GetComponent<UnityEngine.UI.Image>().color.r < 1;
}
