using System;
using System.Linq;
using UnityEngine;

// Starts the game the way the Unity player does: loads the first scene, then plays typed commands.
public static class Program
{
    public static int Main(string[] args)
    {
        string first = args.Length > 0 ? args[0] : "MainMenu";
        if (!Scenes.Names.Contains(first))
        {
            Console.Error.WriteLine("Unknown scene " + first + "; the scenes are " + string.Join(", ", Scenes.Names));
            return 1;
        }
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.Start(first);
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "Quit")
        {
            Host.Run(line);
            Console.WriteLine(Host.Status());
        }
        return 0;
    }
}
