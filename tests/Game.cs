using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game through the start's own scene builder and commands, as a fresh process would:
/// every static of the game and the engine stand-in goes back to its first value first.
/// </summary>
public class Game : IDisposable
{
    public readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private StringWriter output;
    private readonly TextWriter console = Console.Out;

    public Game()
    {
        Directory.CreateDirectory(data);
    }

    /// <summary>Writes save data before a launch, one key=value a line.</summary>
    public void Save(params string[] lines)
    {
        File.WriteAllLines(Path.Combine(data, "savedata.txt"), lines);
    }

    public void Launch(params string[] args)
    {
        string[] all = new string[args.Length + 2];
        args.CopyTo(all, 0);
        all[args.Length] = "--data";
        all[args.Length + 1] = data;
        // The engine's statics first, then the device's settings, then the game's, which read them.
        Reset(typeof(Engine).Assembly);
        Program.Configure(all);
        Reset(typeof(GUIHomepage).Assembly);
        output = new StringWriter();
        Console.SetOut(output);
        Program.Run(all, new StringReader(string.Empty));
    }

    private static void Reset(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
        }
    }

    /// <summary>Runs the commands, one a line, and gives what was printed meanwhile.</summary>
    public string Do(string commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in commands.Split('\n')) Program.Execute(line);
        return output.ToString();
    }

    /// <summary>Runs frames in real time until the screen shows the text (10 s at most), and gives that screen.</summary>
    public string DumpOnce(string drawn)
    {
        string screen = string.Empty;
        for (int tries = 0; tries < 50 && !screen.Contains(drawn); tries++) screen = Do("wait 0.2\ndump");
        return screen;
    }

    public string SavedValue(string key)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(data, "savedata.txt")))
            if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
        return null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}
