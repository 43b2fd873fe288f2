/*
 * Runs online games against a simulated Photon layer. Ouvrir either creates a room through the
 * solo setup with online on, or loads the game scene with isJoining stored; Lancer then starts the
 * match from the waiting room. Assertions read PhotonView.sent, the log of RPCs with method name,
 * target and arguments, to tell moves sent to the others apart from AI moves sent to all. The
 * timer tests shorten GameManager.gm.minuteTimer and secondeTimer to reach zero quickly, then
 * check the end of turn and the kick; UneSeuleFinDeTour checks that only one end of turn is sent
 * before the next AI move.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    const string Salle = "UIManager/startgame_Panel/WaitingRoom_Panel/";
    const string Station1 = "tap Stations/Journee1_TokyoAido/Station_1";

    static string Texte(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    // The game scene with the menu's online choice, once Photon has answered
    static void Ouvrir(bool rejoindre = false)
    {
        // Joining clears all preferences before storing isJoining, so no earlier choice remains.
        // The final 0.3 s wait lets Photon answer.
        if (rejoindre)
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("isJoining", 1);
            Scenes.Load("game");
            Engine.Step();
        }
        else
        {
            Partie.Demarrer(1, online: true);
        }
        Partie.Jouer("wait 0.3");
    }

    // The master starts from the waiting room; Saru's introduction, then the left traveller
    static void Lancer()
    {
        // Three Next clicks and one End click go through the introduction text before the left
        // character is validated.
        Partie.Jouer("click " + Salle + "Start_Button",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/Next_Button DialogueManager.LaunchNextText",
            "click DialogueBulle/End_Button DialogueManager.HideDialogueBulle",
            "wait 1.5",
            "click SceneChoixPersonnage/ChoixGauche/Validate_Button UIManager.ValidateCharacterChoice SceneChoixPersonnage/ChoixGauche",
            "wait 3");
    }

    static int PortLibre()
    {
        // Binding to port 0 on loopback lets the operating system pick a free port. The listener
        // is stopped so the score server can use that port.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void UnePartieEnLigneSeCreeSeJoueAvecDesIAEtLeScoreVaAuServeur()
    {
        Ouvrir();
        Assert.Equal(new[] { "Room1", "Players in the room: 1/5 (Player)" }, new[] { Texte(Salle + "Room_Text"), Texte(Salle + "Players_Text") });
        Assert.True(GameObject.Find(Salle + "Start_Button").activeSelf);

        // With the slider at 3, the game has three players: this human plus two AI travellers,
        // each with a different character.
        Partie.Jouer("set " + Salle + "Places_Slider 3");
        Lancer();
        Assert.False(PhotonNetwork.room.open);
        Assert.Equal(new[] { false, true, true }, PlayerManager.pmscript.players.Select(p => p.GetComponent<PlayerClass>().isIA));
        Assert.Equal(3, PlayerManager.pmscript.players.Select(p => p.GetComponent<PlayerClass>().personnage).Distinct().Count());
        PlayerClass moi = Partie.Joueur(1);
        Assert.Equal((1, PhotonNetwork.player.ID), (GameManager.gm.yourPlayerIdOnNetwork, moi.online_id));
        Assert.Equal("" + moi.personnage.nom, Texte("SceneChoixPersonnage/ChoixGauche/WorldCanvas/Personnage_Text"));
        Assert.Same(moi, Partie.Courant);

        // My move is made here and sent to the others; the AI's is sent to all and made here once
        Partie.Jouer(Station1, Station1, "wait 2", "click SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitEchoppe SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button", "wait 3");
        // My move is sent to Others with station 1 as argument. The first move sent to All is an
        // AI's, and that AI stands on the station it names.
        Assert.Contains(PhotonView.sent, r => r.method == "DeplacerJoueurSurStation_Online" && r.target == PhotonTargets.Others && (int)r.args[0] == 1);
        var ia = PhotonView.sent.First(r => r.method == "DeplacerJoueurSurStation_Online" && r.target == PhotonTargets.All);
        Assert.Contains(PlayerManager.pmscript.players, p => p.GetComponent<PlayerClass>().isIA && p.GetComponent<PlayerClass>().idStationOccupied == (int)ia.args[0]);
        foreach (GameObject p in PlayerManager.pmscript.players)
        {
            // Each player appears in exactly one station's occupants, so no move was applied
            // twice.
            Assert.Single(PlateauManager.pm.stations.SelectMany(s => s.GetComponent<StationClass>().occupants), o => o == p);
        }

        // The game ends: my score reaches the score server
        DatabaseServerAPI.api.adresseServeur = "http://localhost:" + PortLibre() + "/scores";
        ScoreServer.Start(DatabaseServerAPI.api.adresseServeur);
        try
        {
            GameManager.gm.isGameOver = true;
            UIManager.uim.CloseActionPanel();
            Partie.Jouer("wait 0.1");
            // Ending the game posts exactly one entry: my name and my victory points.
            Assert.Equal(new[] { "pseudo=Player&score=" + moi.pointDeVictoire }, ScoreServer.received);
            Assert.Contains(PhotonView.sent, r => r.method == "SendFinDuGameToPlayers" && r.target == PhotonTargets.Others);
        }
        finally
        {
            ScoreServer.Stop();
        }

        // With no room open, a player who joins is told so
        Ouvrir(rejoindre: true);
        Assert.Equal("No room is open: create a new game.", Texte("UIManager/startgame_Panel/JoiningRoom_Panel/Text"));
        Assert.False(PhotonNetwork.inRoom);
        // isJoining is removed so it does not carry over into later tests.
        PlayerPrefs.DeleteKey("isJoining");
    }

    [Fact]
    public void AZeroLeMinuteurFinitLeTourPuisExpulseLeJoueurQuiNAPasBouge()
    {
        Ouvrir();
        Lancer();
        TimerScript tm = TimerScript.tm;

        // Chaque seconde s'affiche, la minute passe par X:00
        tm.ResetTurnTimer();
        tm.SetTurnTimer(1, 1);
        Partie.Jouer("wait 1.2");
        // Starting from 1 min 1 s, the clock shows 1:00 after 1.2 s and 0:59 one second later.
        Assert.Equal("1:00", tm.timerText.text);
        Partie.Jouer("wait 1");
        Assert.Equal("0:59", tm.timerText.text);
        GameManager.gm.minuteTimer = 0;
        GameManager.gm.secondeTimer = 12;

        // In the shop, the timer counts down, red under 10 s, and at 0 the turn ends
        Partie.Jouer(Station1, Station1, "wait 4.5");
        Assert.Equal("0:09", tm.timerText.text);
        Assert.Equal(Color.red, tm.timerText.color);
        Partie.Jouer("wait 11");
        Assert.NotSame(Partie.Joueur(1), Partie.Courant);
        Assert.False(UIManager.uim.sceneShop.activeSelf);
        Assert.False(GameManager.gm.isKicked);

        // Back to me behind the AI travellers: I don't move, the seat goes to an AI traveller
        Partie.Jouer("wait 10");
        Assert.Same(Partie.Joueur(1), Partie.Courant);
        Partie.Jouer("wait 13");
        Assert.True(GameManager.gm.isKicked);
        Assert.Contains(PhotonView.sent, r => r.method == "ChangePlayerWithIA" && r.target == PhotonTargets.Others && (int)r.args[0] == 1);
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(UIManager.uim.kick_Panel.activeSelf);
    }

    // With 5 s on the clock, I go to this place of the first journey and stay until the timer's 0
    static PlayerClass AZeroA(int station)
    {
        Ouvrir();
        Lancer();
        GameManager.gm.minuteTimer = 0;
        GameManager.gm.secondeTimer = 5;
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_" + station, "tap Stations/Journee1_TokyoAido/Station_" + station, "wait 9");
        return Partie.Joueur(1);
    }

    [Fact]
    public void AZeroAuTempleSansOffrandeUnePieceEstDonneeEtLeTourPasse()
    {
        PlayerClass moi = AZeroA(3);
        // At zero in the temple with nothing offered, one coin is given: starting coins minus 1
        // and an offering of 1. An AI has since moved onto a station.
        Assert.Equal((moi.personnage.pieces - 1, 1), (moi.piece, moi.offrandeTemple));
        Assert.False(UIManager.uim.sceneTemple.activeSelf);
        Assert.Contains(PlayerManager.pmscript.players, p => p.GetComponent<PlayerClass>().isIA && p.GetComponent<PlayerClass>().idStationOccupied > 0);
    }

    [Fact]
    public void AZeroAuRelaisLeRelaisSeFermeEtLePlateauRevient()
    {
        AZeroA(14);
        // At zero the inn's camera is switched off and the board camera is back on.
        Assert.False(UIManager.uim.sceneRelais.transform.FindChild("CameraMenuRelais").GetComponent<Camera>().enabled);
        Assert.True(CameraNewControlsScript.ccs.GetComponent<Camera>().enabled);

        UneSeuleFinDeTour();
    }

    [Fact]
    public void AZeroAuPanoramaLeTourNeFinitQuUneFois()
    {
        AZeroA(2);
        // The extra 3 s lets the panorama close after the turn ends.
        Partie.Jouer("wait 3");
        Assert.False(CameraNewControlsScript.ccs.scenePanoramas.activeSelf);
        UneSeuleFinDeTour();
    }

    // Le tour ne finit qu'une fois avant que l'IA suivante ne parte
    static void UneSeuleFinDeTour()
    {
        // TakeWhile keeps the RPCs sent before the first AI move sent to All. Exactly one of them
        // must be SendFinDeTourToPlayers, and the shorter count proves that an AI move was sent at
        // all.
        var avantIA = PhotonView.sent.TakeWhile(r => !(r.method == "DeplacerJoueurSurStation_Online" && r.target == PhotonTargets.All));
        Assert.Single(avantIA, r => r.method == "SendFinDeTourToPlayers");
        Assert.True(avantIA.Count() < PhotonView.sent.Count);
    }
}
