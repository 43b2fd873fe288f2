/*
 * Lets tests drive the game scene by text commands. Demarrer resets the engine, clears
 * preferences, seeds Unity's Random and loads the scene. Jouer sends commands to
 * Commandes.Execute, and JusquAuPlateau chains both to reach the board. The other members look
 * objects up by name or through the managers' static instances. Parallel tests are disabled
 * because every test reloads the same engine and shares those instances.
 */
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game scene as the example does and plays it with the example's commands
public static class Partie
{
    /// <summary>
    /// Path prefix of the solo start panel; slider and toggle names are appended to it.
    /// </summary>
    public const string Solo = "UIManager/startgame_Panel/Solo_Panel/";

    public static void Demarrer(int seed = 1, bool online = false)
    {
        Engine.Reset();
        Engine.ThrowExceptions = true;
        PlayerPrefs.DeleteAll();
        // A fixed seed makes the same seed give the same layout and draws in every run.
        Random.InitState(seed);
        Scenes.online = online;
        Scenes.Load("game");
        Engine.Step();
    }

    public static string Jouer(params string[] commandes)
    {
        // Runs the commands in order and keeps only non-empty outputs, joined by newlines; when
        // all outputs are empty the result is an empty string.
        return string.Join("\n", commandes.Select(Commandes.Execute).Where(s => s.Length > 0));
    }

    // From the start panel to the board: Saru's introduction, each human takes the traveller on the left
    public static void JusquAuPlateau(int humains, int ia, int seed = 1, string reglage = "wait 0")
    {
        Demarrer(seed);
        // reglage runs first, so a toggle set there, such as Sens_Toggle, is in place before Start
        // is clicked. Three Next clicks and End close the introduction.
        Jouer(reglage,
            "set " + Solo + "Joueur_Slider " + humains,
            "set " + Solo + "JoueurIA_Slider " + ia,
            "click " + Solo + "Start_Button GameManager.LaunchGame",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/End_Button DialogueManager.HideDialogueBulle",
            "wait 1.5");
        for (int i = 0; i < humains; i++)
        {
            Jouer("click SceneChoixPersonnage/ChoixGauche/Validate_Button UIManager.ValidateCharacterChoice SceneChoixPersonnage/ChoixGauche");
        }
        // Once every human has chosen, this shows the AI traveller panel; 2.1 seconds let the
        // board appear.
        Jouer("click SceneChoixPersonnage/WaitingChoix/WaitingWorldCanvas/Button UIManager.ShowVoyageurIAPanel_New", "wait 2.1");
    }

    public static string Texte(string path)
    {
        // GameObject.Find returns null for a missing or inactive object, so this then throws
        // instead of returning text.
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // A first tap selects the place, a second goes there
    public static void Aller(int station)
    {
        Jouer("tap Station_" + station, "tap Station_" + station);
    }

    public static PlayerClass Joueur(int id)
    {
        // Players are found by the name Player plus their id.
        return GameObject.Find("Player" + id).GetComponent<PlayerClass>();
    }

    public static PlayerClass Courant
    {
        get { return UIManager.uim.currentPlayer.GetComponent<PlayerClass>(); }
    }

    public static GameObject Station(int id)
    {
        return PlateauManager.pm.FindStationByID(id);
    }
}
