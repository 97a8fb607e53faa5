// The start: does the host's part for the stand-in engine. It opens "menu" and runs the game from
// one typed command a line until the input ends or the game quits.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of game time in each simulated frame; "wait 1" runs Math.Round(1 / 0.02) = 50
    /// frames.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main()
    {
        // The scene builders must be in Player.scenes before Open looks up "menu".
        Scenes.Register();
        Player.Open("menu");
        string line;
        // Reading stops once the game has quit or the input ends, when ReadLine gives null.
        while (Player.running && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception exception)
            {
                // A failing command is reported and the next line is read. Examples are a missing
                // word (IndexOutOfRangeException), a number that will not parse (FormatException)
                // or a name that Find does not match (null, so NullReferenceException).
                Console.WriteLine("Cannot do '" + line + "': " + exception.Message);
            }
        }
    }

    public static void Command(string line)
    {
        // Runs of spaces count as one and a blank line does nothing; object names must be single
        // words, since a space splits them.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "wait":
                // Seconds are rounded to whole frames, so a wait under half a step, such as 0.005
                // (0.25 frames), runs none; the loop also ends early if the game quits meanwhile.
                // No input is set, so these frames see nothing held.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 0 && Player.running; i--)
                    Player.Frame(Step);
                break;
            case "press":
                // The message goes to each script of the first active object with that name, then
                // one frame runs.
                GameObject.Find(words[1]).SendMessage(words[2]);
                Frame();
                break;
            case "click":
                // Needs a main camera, so it fails in a scene without one. The pointer goes to the
                // tile's screen point, and button 0 counts as both held and just pressed for the
                // one frame that Frame runs.
                Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find("Tile " + words[1]).transform.position);
                Input.mouseButton[0] = Input.mouseButtonDown[0] = true;
                Frame();
                break;
            case "drag":
                // Button 1 stays held and the mouse axes carry the offsets for one frame only.
                Input.mouseButton[1] = true;
                Input.axes["Mouse X"] = float.Parse(words[1]);
                Input.axes["Mouse Y"] = float.Parse(words[2]);
                Frame();
                break;
            case "scroll":
                Input.axes["Mouse ScrollWheel"] = float.Parse(words[1]);
                Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Commands: wait S, press OBJECT METHOD, click N, drag DX DY, scroll V, show");
                break;
        }
    }

    /// <summary>
    /// One frame with the input set for it, then the input is let go.
    /// </summary>
    static void Frame()
    {
        Player.Frame(Step);
        // Fresh arrays of three leave every button up, and the axes are emptied, so nothing set
        // for one command leaks into later frames.
        Input.mouseButton = new bool[3];
        Input.mouseButtonDown = new bool[3];
        Input.axes.Clear();
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Player.sceneName);
        GameObject globe = GameObject.Find("Globe");
        // The globe exists only in the menu scene; there each button's x scale is printed to one
        // decimal, with the number of objects under the globe.
        if (globe != null)
        {
            foreach (string button in Scenes.Buttons)
                Console.WriteLine(button + " scale " + GameObject.Find(button).transform.localScale.x.ToString("0.0"));
            Console.WriteLine("globe: " + globe.transform.childCount + " objects");
        }
        // Turn, timer and tile details exist only in the game scene that holds GameControl.
        GameObject control = GameObject.Find("GameControl");
        if (control == null)
            return;
        RoundManager rounds = control.GetComponent<RoundManager>();
        Controls controls = control.GetComponent<Controls>();
        // Follows the layout Scenes.Game builds: the canvas's first child is Timer, whose first
        // child is Bar.
        GameObject bar = rounds.Canvas.transform.GetChild(0).GetChild(0).gameObject;
        Console.WriteLine("player: " + GameObject.Find("Player").GetComponent<Text>().text + ", " + (rounds.RoundTimeCounter ? "turn" : "pause")
            + ", bar " + bar.GetComponent<RectTransform>().sizeDelta.x.ToString("0") + " " + bar.GetComponent<Image>().color
            + ", CounterPlayer1 " + controls.CounterPlayer1 + ", CounterPlayer2 " + controls.CounterPlayer2);
        Camera camera = Camera.main;
        Console.WriteLine("camera: " + camera.transform.position + ", field of view " + camera.fieldOfView.ToString("0.0"));
        foreach (GameObject tile in Player.objects)
        {
            TileHealthManager health = tile.GetComponent<TileHealthManager>();
            // Hidden tiles and the prefabs under the inactive holder are skipped, as are objects
            // without TileHealthManager.
            if (health == null || !tile.activeInHierarchy)
                continue;
            string labels = "";
            // Child 1 is the health label; only its texts currently shown are listed.
            foreach (Transform text in new[] { tile.transform.GetChild(1).GetChild(0), tile.transform.GetChild(1).GetChild(1) })
                if (text.gameObject.activeSelf)
                    labels += " label " + text.GetComponent<Text>().text;
            Vector3 point = camera.WorldToScreenPoint(tile.transform.position);
            // Health is rounded to the nearest whole number, halves to even; the material is that
            // of the model's second child, the drawn top.
            Console.WriteLine(tile.name + ": " + tile.tag + ", health " + Mathf.RoundToInt(health.Health) + ", "
                + tile.transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.name + labels
                + ", screen (" + point.x.ToString("0") + ", " + point.y.ToString("0") + ")");
        }
    }
}
