/*
 * Drives whole solo games and single AI decisions through the Partie helper, which builds a board
 * from player counts and a seed and replays scripted commands such as "tap", "click" and "wait".
 * The long game test loops: it waits while AI travellers move on their own and calls TourDuHumain
 * whenever a human must act. The other tests set PlayerClass fields directly, then call IAScript
 * or character-power methods and check what they choose. Every test reads and writes the shared
 * singletons GameManager.gm, PlayerManager.pmscript and UIManager.uim, so each one starts by
 * rebuilding a fresh board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IATests
{
    /// <summary>
    /// Button that closes a panorama view, used both at panorama stations and after an encounter
    /// that opened a panorama.
    /// </summary>
    const string Panorama = "CanvasPanoramas/ButtonLeaveStation_Panel/Panel/Button";

    // Le tour du joueur humain : la prochaine station libre où il peut s'arrêter, puis il en repart
    static void TourDuHumain()
    {
        PlayerClass pc = Partie.Courant;
        int depart = pc.idStationOccupied;
        // Tries successive station ids, starting one past the current station, until
        // idStationOccupied changes, so stations that refuse the move are passed over. Each id
        // gets two taps in one Jouer call. The loop has no upper bound and relies on some station
        // ahead accepting the traveller.
        for (int id = depart + 1; pc.idStationOccupied == depart; id++)
        {
            Partie.Jouer("tap Station_" + id, "tap Station_" + id);
        }
        // The station is read after the move; the 2 s wait lets its scene open before its leave
        // buttons are clicked.
        StationClass station = pc.stationActuelle.GetComponent<StationClass>();
        Partie.Jouer("wait 2");
        // Each station type has its own way out. A type with no case here gets no clicks, only the
        // final 4 s wait.
        switch (station.type)
        {
            case StationClass.Stations.Echoppe:
                Partie.Jouer("click SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitEchoppe SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button");
                break;
            case StationClass.Stations.Temple:
                // Taps the first coin of the temple chest, then leaves.
                Partie.Jouer("tap CameraMenuTemple/Coffre/Pieces/Coin1", "wait 1",
                    "click CanvasTemple/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitTemple CanvasTemple/ButtonLeaveStation_Panel/Leave_Button");
                break;
            case StationClass.Stations.Relais:
                // Leaving the inn needs a second click on the confirmation panel's Yes button.
                Partie.Jouer("click CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitRelais CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button",
                    "click CanvasSceneRelais/QuitRelais_Panel/Yes_Button UIManager.QuitRelais CanvasSceneRelais/QuitRelais_Panel/Yes_Button");
                break;
            case StationClass.Stations.Rencontre:
                Partie.Jouer("click Dialogue_Panel/SuiteRencontre_Button", "wait 2");
                // When the Annaibito figure is active, the encounter has opened a panorama, so it
                // is left through the panorama button rather than the encounter's leave button.
                if (UIManager.uim.sceneRencontre.transform.FindChild("set_up_rencontres GFX/Annaibito").gameObject.activeSelf)
                {
                    Partie.Jouer("click " + Panorama + " CameraNewControlsScript.HidePanorama " + Panorama);
                }
                else
                {
                    Partie.Jouer("click ButtonLeaveStation_PanelNEW/Leave_Button UIManager.QuitRencontre ButtonLeaveStation_PanelNEW/Leave_Button");
                }
                break;
            case StationClass.Stations.Panorama:
                Partie.Jouer("click " + Panorama + " CameraNewControlsScript.HidePanorama " + Panorama);
                break;
        }
        Partie.Jouer("wait 4");
    }

    [Fact]
    public void UnePartieContreDesIAVaJusquAuDernierRelais()
    {
        Partie.JusquAuPlateau(1, 3, seed: 5);
        // Capped at 400 rounds, each waiting at least a second, so a stuck game ends the loop and
        // fails on the assertions instead of hanging.
        for (int tour = 0; tour < 400 && !GameManager.gm.isGameOver; tour++)
        {
            // The human acts only on a human turn, with no traveller moving and no cinematic
            // playing. When the neutral traveller is current and the first of the leading two
            // players is an AI, that AI moves it, so the test only waits.
            if (!Partie.Courant.isIA && !Partie.Courant.isMoving && !CameraNewControlsScript.ccs.isOnCinematic
                && !(Partie.Courant.isNeutre && PlayerManager.pmscript.WhoIsFirstTwoPlayers().GetComponent<PlayerClass>().isIA))
            {
                TourDuHumain();
            }
            else
            {
                Partie.Jouer("wait 1");
            }
        }
        Partie.Jouer("wait 6");

        Assert.True(GameManager.gm.isGameOver);
        // Every traveller must end on the final inn.
        Assert.All(PlayerManager.pmscript.players, p => Assert.Same(PlayerManager.pmscript.endRelais, p.GetComponent<PlayerClass>().stationActuelle));
        Assert.True(UIManager.uim.classement_Panel.activeSelf);
        // Une IA est arrivée la dernière : la partie finit chez elle, avec le succès du voyageur
        Assert.True(PlayerManager.pmscript.endRelais.GetComponent<StationClass>().occupants.Last().GetComponent<PlayerClass>().isIA);
        Assert.Contains(("achievement_traveler", 100.0), Social.reported);
        Assert.All(PlayerManager.pmscript.players.Where(p => p.GetComponent<PlayerClass>().isIA), p => Assert.True(p.GetComponent<PlayerClass>().pointDeVictoire > 0));
    }

    [Fact]
    public void LIAChoisitLaStationSuivanteSaufBoutiqueOuTempleSansPiece()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Partie.Joueur(2);
        IAScript ia = pc.GetComponent<IAScript>();

        pc.piece = 3;
        // With 3 coins the AI picks Station_1.
        Assert.Equal("Station_1", ia.ChoisirStation().name);

        // Sans pièce, ni l'échoppe (1) ni le temple (3) : la ferme la plus proche
        pc.piece = 0;
        Assert.Equal("Station_5", ia.ChoisirStation().name);
        // Once player 3 occupies station 5, only the excluded types are checked, not which station
        // is chosen.
        Partie.Station(5).GetComponent<StationClass>().occupants.Add(Partie.Joueur(3).gameObject);
        StationClass choix = ia.ChoisirStation().GetComponent<StationClass>();
        Assert.NotEqual(StationClass.Stations.Echoppe, choix.type);
        Assert.NotEqual(StationClass.Stations.Temple, choix.type);

        // Au hasard, toujours une des stations libres proches
        Assert.All(Enumerable.Range(0, 20), i => Assert.Contains(ia.SelectionnerUneStationAuHasard(7), ia.SelectionnerLesStationsProches(7)));
    }

    [Fact]
    public void LIAHiroshigePrendAuRelaisLaPartieDuPanoramaInacheveLePlusAvance()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Partie.Joueur(2);
        pc.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Hiroshige);
        pc.niveauPanoramaRiziere = 3;
        pc.niveauPanoramaMontagne = 1;
        pc.niveauPanoramaMer = 2;
        pc.personnage.PouvoirCallMethod(pc);
        // Only the sea panorama moves, from 2 to 3. The rice field already at 3 and the mountain
        // at 1 stay as they were.
        Assert.Equal((3, 1, 3), (pc.niveauPanoramaRiziere, pc.niveauPanoramaMontagne, pc.niveauPanoramaMer));
    }

    [Fact]
    public void LIADonneAuTempleSelonSonRetardSurLeMeneurEtSesPieces()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Partie.Joueur(2);
        IAScript ia = pc.GetComponent<IAScript>();
        // Station 3 is the temple, where ChoisirOffrandeTemple is asked.
        pc.stationActuelle = Partie.Station(3);

        pc.piece = 5;
        // Observed cases: 5 coins and level with the leader gives 2; 5 coins and 3 behind gives 3;
        // 3 coins and 3 behind gives 2.
        Assert.Equal(2, ia.ChoisirOffrandeTemple());   // à égalité avec le meneur
        Partie.Joueur(1).offrandeTemple = 3;
        Assert.Equal(3, ia.ChoisirOffrandeTemple());   // 3 de retard
        pc.piece = 3;
        Assert.Equal(2, ia.ChoisirOffrandeTemple());

        // Elle ne donne jamais plus qu'elle n'a
        pc.piece = 1;
        // An offering of 3 is asked with only 1 coin. EffetTemple takes that coin and records 1.
        pc.currentOffrandeTemple = 3;
        Partie.Station(3).GetComponent<StationClass>().EffetTemple(pc.gameObject);
        Assert.Equal(0, pc.piece);
        Assert.Equal(1, pc.offrandeTemple);
    }

    [Fact]
    public void ANDeuxJoueursLIADeplaceLeVoyageurNeutreQuandElleEstDevant()
    {
        // One human and one AI with seed 2, so the neutral traveller plays first and an AI leads.
        Partie.JusquAuPlateau(1, 1, seed: 2);
        PlayerClass neutre = Partie.Courant;
        Assert.True(neutre.isNeutre);
        Assert.True(PlayerManager.pmscript.WhoIsFirstTwoPlayers().GetComponent<PlayerClass>().isIA);

        Partie.Jouer("wait 3");
        // After 3 s the AI has put the neutral traveller on a station from 1 to 5, and the turn
        // has passed.
        Assert.InRange(neutre.idStationOccupied, 1, 5);
        Assert.NotSame(neutre, Partie.Courant);
    }
}
