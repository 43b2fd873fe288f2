/*
 * Plays the guided first game from the character choice to the accomplishments panel. Boite
 * reports whether a named guide box is active in the hierarchy, and Suite builds the click on its
 * Next button. Each step acts or presses Next, then checks which box the guide shows. The scene is
 * started here, not through Partie.Demarrer, because Demarrer clears preferences and loads at
 * once, leaving no moment to set isTutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    const string Guide = "UIManager/canvas_UI/guideFirstInn_Panel/";
    /// <summary>
    /// Tap command prefix; the station number is appended, as in Station + 2.
    /// </summary>
    const string Station = "tap Stations/Journee1_TokyoAido/Station_";

    static bool Boite(string nom)
    {
        return GameObject.Find(Guide + "DialogueBox_" + nom).activeInHierarchy;
    }

    static string Suite(string nom)
    {
        return "click " + Guide + "DialogueBox_" + nom + "/Next_Button";
    }

    [Fact]
    public void LeGuideMeneDeLEchoppeALaCollectionPuisAuRelaisEtAuxAccomplissements()
    {
        // isTutorial avant que la scène se charge : le menu l'a laissé
        Engine.Reset();
        Engine.ThrowExceptions = true;
        PlayerPrefs.DeleteAll();
        // Set after DeleteAll, or it would be erased before the scene reads it.
        PlayerPrefs.SetInt("isTutorial", 1);
        Random.InitState(3);
        Scenes.online = false;
        Scenes.Load("game");
        Engine.Step();
        Partie.Jouer("click DialogueBulle/Next_Button DialogueManager.LaunchNextText", "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText", "click DialogueBulle/End_Button DialogueManager.HideDialogueBulle", "wait 2");
        // In the tutorial, the left and right choices are ZenEmon and Sasayakko.
        Assert.Equal("ZenEmon", GameObject.Find("SceneChoixPersonnage/ChoixGauche/WorldCanvas/Personnage_Text").GetComponent<Text>().text);
        Assert.Equal("Sasayakko", GameObject.Find("SceneChoixPersonnage/ChoixDroite/WorldCanvas/Personnage_Text").GetComponent<Text>().text);
        Partie.Jouer("click SceneChoixPersonnage/ChoixGauche/Validate_Button UIManager.ValidateCharacterChoice SceneChoixPersonnage/ChoixGauche",
            "click SceneChoixPersonnage/guideBeforeStartGame_Panel/Start_Button", "wait 3");
        PlayerClass joueur = Partie.Joueur(1);
        Assert.Same(joueur, Partie.Courant);
        // One human against two AI players.
        Assert.Equal(2, PlayerManager.pmscript.howManyIAPlayers);

        // Le trajet se colore, la caméra va au joueur ; ailleurs qu'à l'échoppe 1, le guide redit d'y entrer
        Partie.Jouer(Suite("Intro"), "click " + Guide + "DialogueBox_EnterShop/Player_Button");
        // Player_Button starts a camera travel toward the player.
        Assert.True(CameraNewControlsScript.ccs.cameraTravelling);
        // One tap selects station 2, and the guide switches from EnterShop to EnterShop2.
        Partie.Jouer(Station + 2);
        Assert.True(Boite("EnterShop2") && !Boite("EnterShop"));
        // Un toucher sur la route, loin des stations, ôte le choix : « entre dans l'échoppe » revient
        Partie.Jouer("tap Continent/Terrain1/Route");
        Assert.True(Boite("EnterShop") && !Boite("EnterShop2"));
        // Even two taps on station 2 leave the player on station 0.
        Partie.Jouer(Station + 2, Station + 2);
        Assert.True(Boite("EnterShop2") && !Boite("EnterShop"));
        Assert.Equal(0, joueur.idStationOccupied);

        // L'échoppe, l'achat, la sortie, puis la collection
        Partie.Jouer(Station + 1, Station + 1, "wait 3");
        Assert.True(Boite("InsideShop"));
        Partie.Jouer("tap SceneEchoppe/Etablit/Souvenir1/Objet", "tap SceneEchoppe/Etablit/Souvenir1/Objet");
        Assert.True(Boite("BoughtItem"));
        Partie.Jouer(Suite("BoughtItem"), "click SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitEchoppe SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button", "wait 3");
        Assert.True(Boite("EndShop"));
        Assert.Same(joueur, Partie.Courant);
        Partie.Jouer(Suite("EndShop"), "click UIManager/canvas_UI/Collection_Button UIManager.OpenCollection");
        Assert.True(Boite("EnterCollection") && UIManager.uim.collection_Panel.activeSelf);
        Partie.Jouer(Suite("EnterCollection"));
        Assert.True(Boite("AITurns"));

        // Les IA jouent, puis le joueur va au relais
        Partie.Jouer("wait 30");
        Assert.True(Boite("NextTurn"));
        // The relay is station 14. Leaving it needs the Leave button, then Yes in the confirmation
        // panel.
        Partie.Jouer(Suite("NextTurn"), Station + 14, Station + 14, "wait 3",
            "click CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitRelais CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button",
            "click CanvasSceneRelais/QuitRelais_Panel/Yes_Button UIManager.QuitRelais CanvasSceneRelais/QuitRelais_Panel/Yes_Button", "wait 3");
        Assert.True(Boite("EndTuto"));

        // Le tableau des accomplissements clôt le tutoriel, et la partie continue
        Partie.Jouer(Suite("EndTuto"));
        Assert.True(Boite("BonusMenu2") && UIManager.uim.achievements_Panel.activeSelf);
        Partie.Jouer(Suite("BonusMenu2"), "click UIManager/achievements_Panel/Background_Image/Close_Button UIManager.CloseAchievementPanel");
        // Closing the accomplishments panel sets tutoAchievements on the camera script and brings
        // EndTuto2.
        Assert.True(Boite("EndTuto2") && CameraNewControlsScript.ccs.tutoAchievements);
        Partie.Jouer(Suite("EndTuto2"), "wait 1");
        Assert.False(UIManager.uim.guideFirstInn_Panel.activeSelf);
        // After the last box the guide panel hides and the turn has passed from the human.
        Assert.NotSame(joueur, Partie.Courant);
    }
}
