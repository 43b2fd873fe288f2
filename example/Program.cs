// The example: starts the game as Unity would (builds the named scene, runs its frames) and passes
// the player's commands on, one a line: tap, drag, pinch, click, set, wait, pref, show, screen, quit.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "game";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
            else if (args[i] == "--online") Scenes.online = true;
            else if (args[i] == "--pref") Commandes.Execute("pref " + args[++i].Replace('=', ' '));
            else scene = args[i];
        }

        Scenes.Load(scene);
        Engine.Step();

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().StartsWith("#"))
            {
                continue;
            }
            string shown = Commandes.Execute(line);
            if (shown.Length > 0)
            {
                Console.WriteLine(shown);
            }
        }
    }
}
