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
            else scene = args[i];
        }

        // The preferences given first were stored before the scene starts (an earlier visit to the menu)
        string line = Console.ReadLine();
        while (line != null && (line.Trim().StartsWith("pref ") || line.Trim().StartsWith("#") || line.Trim().Length == 0))
        {
            Commandes.Execute(line.Trim().StartsWith("#") ? "" : line);
            line = Console.ReadLine();
        }

        Scenes.Load(scene);
        if (Scenes.online && DatabaseServerAPI.api)
        {
            StartScoreServer(DatabaseServerAPI.api.adresseServeur);
        }
        Engine.Step();

        for (; line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            if (line.Trim().StartsWith("#"))
            {
                continue;
            }
            // Like Unity, an exception is logged and the game goes on
            string shown = "";
            try
            {
                shown = Commandes.Execute(line);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception: " + (e.InnerException ?? e));
            }
            if (shown.Length > 0)
            {
                Console.WriteLine(shown);
            }
        }
    }

    // The score server's stand-in, where the scene's DatabaseServerAPI sends an online score
    static void StartScoreServer(string url)
    {
        try
        {
            ScoreServer.Start(url);
            ScoreServer.Received += form => Console.WriteLine("score server received: " + form);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("score server not started at " + url + ": " + e.Message);
        }
    }
}
