/*
 * Covers the splash and menu scenes and several board UI parts: notifications, the solo game
 * clock, naming a player and the settings language. Ouvrir resets the engine and loads a scene
 * after the test has cleared or set PlayerPrefs, so stored preferences decide what the scene
 * shows. Board tests start through Partie instead. Time moves only through "wait" commands, so
 * timers and animations are checked at exact simulated moments.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuNotificationsTests
{
    const string Avatars = "Canvas/Profil_Panel/Avatars_Panel/";
    const string Nom = "UIManager/askName_Panel/Bulle_Panel/Fond_Image/";

    // Loads the splash or the menu as the game does, with the preferences already stored
    static void Ouvrir(string scene)
    {
        Engine.Reset();
        Engine.ThrowExceptions = true;
        Scenes.Load(scene);
        Engine.Step();
    }

    [Fact]
    public void LeSplashJoueLeFilmPuisArriveAuMenu()
    {
        PlayerPrefs.DeleteAll();
        Ouvrir("splash");

        // With no stored preferences, the splash plays its logo film, ends with the menu active
        // and no VideoManagerScript left, and after 0.05 s the profile shows the default name.
        Assert.Equal("LogoFFD1080.mp4", Handheld.lastMovie);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Empty(Object.FindObjectsOfType<VideoManagerScript>());
        Partie.Jouer("wait 0.05");
        Assert.Equal("Player", Partie.Texte("Canvas/Profil_Panel/PlayerName_Text"));
    }

    [Fact]
    public void LeCompteurLitLoadingPuisLeNombreDePartiesOuvertes()
    {
        PlayerPrefs.DeleteAll();
        Ouvrir("menu");

        // Photon answers a fraction of a second later; the counter looks again every 3 s
        Assert.Equal("Loading", Partie.Texte("Canvas/RoomsAvailable_Text"));
        Assert.True(PhotonNetwork.connecting);
        // After 3.1 s the first count is 0. Once a room exists, the next count shows 1.
        Partie.Jouer("wait 3.1");
        Assert.Equal("0 room available", Partie.Texte("Canvas/RoomsAvailable_Text"));
        PhotonNetwork.CreateRoom("Partie");
        Partie.Jouer("wait 3.1");       // il regarde toutes les 3 s
        Assert.Equal("1 room available", Partie.Texte("Canvas/RoomsAvailable_Text"));
    }

    [Fact]
    public void LeMenuMontreLeProfilGardeLAvatarEffaceLeFormulaireEtMontreLIndiceDuTutoriel()
    {
        PlayerPrefs.DeleteAll();
        Ouvrir("menu");
        Assert.Equal("Player", Partie.Texte("Canvas/Profil_Panel/PlayerName_Text"));
        Assert.False(GameObject.Find("Canvas/Tutorial_Button/Tutorial_Image").GetComponent<Image>().enabled);

        // The "pref" command stores the name before the profile opens. Clicking avatar 1 then 2
        // keeps 2 as AccountAvatar, and only avatar 2 shows its validation image.
        Partie.Jouer("pref PlayerName Hanako", "click Canvas/Profil_Button", "click " + Avatars + "Avatar1", "click " + Avatars + "Avatar2");
        Assert.Equal("Hanako", Partie.Texte("Canvas/Profil_Panel/PlayerName_Text"));
        Assert.Equal(2, PlayerPrefs.GetInt("AccountAvatar"));
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(i == 2, GameObject.Find(Avatars + "Avatar" + i + "/Validation_Image").activeSelf);
        }

        Partie.Jouer("set Canvas/Compte_Panel/Pseudo_InputField Hanako", "set Canvas/Compte_Panel/Email_InputField hanako@tokaido",
            "click Canvas/Compte_Panel/Effacer_Button CleanInputfieldsScript.Erase");
        // Erase empties every InputField under Compte_Panel, including any that were not filled.
        foreach (InputField field in GameObject.Find("Canvas/Compte_Panel").GetComponentsInChildren<InputField>())
        {
            Assert.Equal("", field.text);
        }

        // With isTutorial stored as 1, reopening the menu enables the tutorial hint image.
        PlayerPrefs.SetInt("isTutorial", 1);
        Ouvrir("menu");
        Assert.True(GameObject.Find("Canvas/Tutorial_Button/Tutorial_Image").GetComponent<Image>().enabled);
    }

    [Fact]
    public void UneNotificationApparaitPuisSEnVa()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Partie.Courant;
        GameObject n1 = GameObject.Find("Notifications_Panel/Notification1");
        GameObject n2 = GameObject.Find("Notifications_Panel/Notification2");

        // une ferme : 3 pièces, la notification et l'historique des pièces
        PlayerManager.pmscript.AddCoins(pc, 3);
        UIManager.uim.CreateCoinNotification(pc, 3);
        // The first notification takes slot 1 and shows the player's coin sprite.
        Assert.True(n1.GetComponent<Animator>().GetBool("showNotif"));
        Assert.Same(pc.coinSprite, n1.transform.FindChild("Carte").GetComponent<Image>().sprite);
        Partie.Jouer("wait 1");
        // After 1 s, each of the three coin history entries, 0 to 2, has been triggered with
        // WinCheck, one per coin.
        for (int x = 0; x < 3; x++)
        {
            Assert.True(GameObject.Find("Portrait/Notif_Panel/History_coins_win" + x).GetComponent<Animator>().GetTrigger("WinCheck"));
        }

        // la suivante prend la place libre ; fermée, elle part tout de suite
        UIManager.uim.CreateTempleNotification(pc, 1);
        Assert.True(n2.GetComponent<NotificationScript>().isShowed);
        Partie.Jouer("click Notifications_Panel/Notification2/Close_Button");
        Assert.False(n2.GetComponent<Animator>().GetBool("showNotif"));

        // 3 s later the first notification has hidden by itself, and neither slot is marked shown.
        Partie.Jouer("wait 3");
        Assert.False(n1.GetComponent<Animator>().GetBool("showNotif"));
        Assert.False(n1.GetComponent<NotificationScript>().isShowed);
        Assert.False(n2.GetComponent<NotificationScript>().isShowed);
    }

    [Fact]
    public void LHorlogeDeLaPartieSoloCompteLesSecondes()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);      // le plateau s'est ouvert il y a 2,1 s
        Assert.Equal("0:02", TimerScript.tm.timerText.text);

        Partie.Aller(3);                            // entrer au temple ne la remet pas à l'heure du tour en ligne
        Partie.Jouer("wait 3.15");                  // chaque seconde attend aussi l'image suivante
        Assert.True(UIManager.uim.sceneTemple.activeSelf);
        // 2 s at opening plus 3 s of waiting gives 0:05, and the collection panel's clock shows
        // the same time.
        Assert.Equal("0:05", TimerScript.tm.timerText.text);
        Assert.Equal("0:05", TimerScript.tm.timerCollectionText.text);
        Partie.Jouer("wait 58.25");
        Assert.Equal("1:00", TimerScript.tm.timerText.text);
    }

    [Fact]
    public void LeNomTapePourUnJoueurEstGarde()
    {
        Partie.Demarrer(1);
        // Player 2's name button opens askName_Panel with "Player #2" as the default text.
        Partie.Jouer("click " + Partie.Solo + "NomJoueur2_Button");
        Assert.True(UIManager.uim.askName_Panel.activeSelf);
        Assert.Equal("Player #2", Partie.Texte(Nom + "Text"));

        Partie.Jouer("set " + Nom + "Titre_Text/InputField Hanako", "click " + Nom + "Button_ValidName/Button_Validation");
        // The name is stored at index 2 of pseudosplayers, the panel closes and the input field is
        // emptied.
        Assert.Equal("Hanako", PlayerManager.pmscript.pseudosplayers[2]);
        Assert.False(UIManager.uim.askName_Panel.activeSelf);
        Assert.Equal("", GameObject.Find(Nom + "Titre_Text/InputField").GetComponent<InputField>().text);
    }

    [Fact]
    public void UnNomVideEstRefuse()
    {
        Partie.Demarrer(1);
        // "set" with no value leaves the field empty, so validation is refused: the panel stays
        // open and slot 1 stays null.
        Partie.Jouer("click " + Partie.Solo + "NomJoueur1_Button", "set " + Nom + "Titre_Text/InputField", "click " + Nom + "Button_ValidName/Button_Validation");

        Assert.True(UIManager.uim.askName_Panel.activeSelf);
        Assert.Null(PlayerManager.pmscript.pseudosplayers[1]);
    }

    [Fact]
    public void LesReglagesMontrentLaLangueEnregistree()
    {
        Partie.Demarrer(1);
        // With "de" stored as the language, the settings dropdown shows index 2.
        Partie.Jouer("pref Language de", "click UIManager/canvas_UI/Settings_Button");

        Assert.True(UIManager.uim.menu_Panel.activeSelf);
        Assert.Equal(2, GameObject.Find("menu_Panel/LanguageText/Dropdown").GetComponent<Dropdown>().value);
    }
}
