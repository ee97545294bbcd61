using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the engine host's part. It sets the platform from the options, builds the scene,
/// runs frames and reads commands from standard input, one a line:
///   frames N | wait SECONDS | tap X Y | tap TEXTURE | swipe X1 Y1 X2 Y2 | key NAME
///   trigger OBJECT OTHER | send OBJECT METHOD [ARG] | dump | objects
/// Options: --lang LANGUAGE, --platform PLATFORM (Android), --offline, --data DIR.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Run(args, Console.In);
    }

    public static void Run(string[] args, TextReader commands)
    {
        Configure(args);
        Engine.buildScene = SceneBuilder.Build;
        Engine.LoadScene();
        string line;
        while ((line = commands.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>Sets the platform from the options, as the device would before the game loads.</summary>
    public static void Configure(string[] args)
    {
        Application.persistentDataPath = Path.GetFullPath("data");
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i]); break;
                case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]); break;
                case "--offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                case "--data": Application.persistentDataPath = Path.GetFullPath(args[++i]); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                for (int n = int.Parse(words[1]); n > 0; n--) Engine.Frame(null, KeyCode.None);
                break;
            case "wait":
                for (float t = 0; t < Number(words[1]); t += Time.frameLength)
                {
                    Engine.Frame(null, KeyCode.None);
                    Thread.Sleep((int)(Time.frameLength * 1000));
                }
                break;
            case "tap":
                Vector2 point = words.Length == 3 ? new Vector2(Number(words[1]), Number(words[2])) : Find(words[1]);
                if (float.IsNaN(point.x)) break;
                Mouse(point, point);
                break;
            case "swipe":
                Mouse(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
                break;
            case "key":
                Engine.Frame(null, (KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "trigger":
                GameObject target = Named(words[1]), other = Named(words[2]);
                if (target != null && other != null) target.SendMessage("OnTriggerEnter", other.collider);
                break;
            case "send":
                GameObject receiver = Named(words[1]);
                if (receiver != null) receiver.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "dump":
                foreach (Drawn drawn in Engine.screen) Console.WriteLine(drawn);
                break;
            case "objects":
                foreach (GameObject o in Engine.objects) if (o.activeInHierarchy) Console.WriteLine(Describe(o));
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    private static void Mouse(Vector2 down, Vector2 up)
    {
        Engine.Frame(new Event(EventType.MouseDown, down), KeyCode.None);
        Engine.Frame(new Event(EventType.MouseUp, up), KeyCode.None);
    }

    /// <summary>The centre of the last thing the last Repaint drew with that texture.</summary>
    private static Vector2 Find(string texture)
    {
        Vector2 found = new Vector2(float.NaN, float.NaN);
        foreach (Drawn drawn in Engine.screen) if (drawn.name == texture) found = drawn.rect.center;
        if (float.IsNaN(found.x)) Console.WriteLine("nothing drawn with " + texture);
        return found;
    }

    private static GameObject Named(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no object " + name);
        return found;
    }

    /// <summary>What the player would see of an object: where it is, how it is turned, and whether it is switched off.</summary>
    private static string Describe(GameObject o)
    {
        string line = o.name + " @ " + Numbers(o.transform.position) + " rotation " + Numbers(o.transform.rotation.eulerAngles);
        if (o.collider != null && !o.collider.enabled) line += " collider off";
        if (o.renderer != null && !o.renderer.enabled) line += " renderer off";
        return line;
    }

    private static string Numbers(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##},{2:0.##}", v.x, v.y, v.z);
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
