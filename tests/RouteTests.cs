using UnityEngine;
using Xunit;

public class RouteTests
{
    /// <summary>
    /// The 4-second wait lets the walk end and the turn pass before anything is checked.
    /// </summary>
    static void Aller(int station)
    {
        Partie.Aller(station);
        Partie.Jouer("wait 4");
    }

    /// <summary>
    /// The lowest station id is furthest back. On a tie the earlier player in the list is kept,
    /// because only a strictly smaller id replaces it.
    /// </summary>
    static PlayerClass LePlusEnArriere()
    {
        PlayerClass arriere = null;
        foreach (GameObject player in PlayerManager.pmscript.players)
        {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            if (arriere == null || pc.idStationOccupied < arriere.idStationOccupied)
            {
                arriere = pc;
            }
        }
        return arriere;
    }

    [Fact]
    public void DeuxHumainsJouentChacunLeurTourLePlusEnArriereDabord()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        Transform depart = UIManager.uim.map_Panel.transform.FindChild("Points_Panel/Relais_Start_Point");
        Assert.All(PlayerManager.pmscript.players, p => Assert.Same(depart, GameObject.Find(p.name + "_Infos").transform.parent));   // le neutre compris

        // Premier toucher : la station est choisie, le curseur s'y pose
        PlayerClass premier = Partie.Courant;
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_7");
        Assert.True(Partie.Station(7).GetComponent<StationClass>().isSelected);
        Assert.Equal(Partie.Station(7).transform.position, ObjectsPoolScript.op.curseur.transform.position);
        // The first tap only selects, so the player is still at station 0.
        Assert.Equal(0, premier.idStationOccupied);

        // Second toucher : il y va, son médaillon le suit sur la carte, la main passe au plus en arrière
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_7", "wait 4");
        Assert.Equal(7, premier.idStationOccupied);
        Assert.Equal("Station_7_Point", GameObject.Find(premier.name + "_Infos").transform.parent.name);
        // The other player is still at 0, so the hand goes to them.
        Assert.Equal(0, Partie.Courant.idStationOccupied);

        Aller(5);
        // After two moves a player is still at 0, so it is furthest back and gets the hand.
        Assert.Equal(0, Partie.Courant.idStationOccupied);
        Aller(12);
        Assert.Same(LePlusEnArriere(), Partie.Courant);
        // Now everyone has left 0, and the one at 5 is furthest back.
        Assert.Equal(5, Partie.Courant.idStationOccupied);
    }

    [Fact]
    public void UnGlisserAvanceLaCameraLeLongDeLaRouteEtUnPincementZoomeEntreSesBornes()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        CameraNewControlsScript ccs = CameraNewControlsScript.ccs;

        // A leftward drag advances along the route: the path position, the followed character and
        // the camera rig all move forward.
        Partie.Jouer("drag -300 0", "wait 1");
        Assert.True(ccs.pathPosition > 0);
        Assert.True(ccs.character.position.x > 1f);
        Assert.True(ccs.transform.parent.position.x > 0.5f);

        Partie.Jouer("pinch 5");
        // A small pinch stays strictly inside the bounds. Large pinches either way clamp exactly
        // to zoomMax or zoomMin.
        Assert.InRange(ccs.transform.localPosition.z, ccs.zoomMin + 1, ccs.zoomMax);
        Partie.Jouer("pinch 50");
        Assert.Equal(ccs.zoomMax, ccs.transform.localPosition.z);
        Partie.Jouer("pinch -100");
        Assert.Equal(ccs.zoomMin, ccs.transform.localPosition.z);
    }

    [Fact]
    public void LesDeplacementsInterditsSontRefusesEtLeJoueurGardeLaMain()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass courant = Partie.Courant;
        Aller(7);
        PlayerClass suivant = Partie.Courant;
        PlayerManager pm = PlayerManager.pmscript;

        // Each refused move returns false. The current player must keep the hand and stay put,
        // which the end of the method checks.
        Assert.False(pm.DeplacerJoueurSurStation(Partie.Station(0)));   // la station où il est
        Assert.False(pm.DeplacerJoueurSurStation(Partie.Station(7)));   // occupée
        Assert.False(pm.DeplacerJoueurSurStation(Partie.Station(15)));  // après le prochain relais
        // The coin rules are only checked for a non-neutral player.
        if (!suivant.isNeutre)
        {
            suivant.piece = 0;
            Assert.False(pm.DeplacerJoueurSurStation(Partie.Station(1)));   // échoppe sans pièce
            Assert.False(pm.DeplacerJoueurSurStation(Partie.Station(3)));   // temple sans pièce
        }

        // Un toucher sur une station en arrière ne choisit rien
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_0", "tap Stations/Journee1_TokyoAido/Station_0");
        Assert.Equal(0, suivant.idStationOccupied);
        Assert.Same(suivant, Partie.Courant);
        Assert.Equal(7, courant.idStationOccupied);
    }

    [Fact]
    public void UnSecondDeplacementDansLeMemeTourEstRefuse()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Partie.Courant;
        string point = "map_Panel/Points_Panel/Journee1_Panel/Station_7_Point";

        // Il marche encore vers le temple : ni la carte ni la route ne le déplacent une seconde fois
        Partie.Aller(3);
        Partie.Jouer("click " + point + " CameraNewControlsScript.SimpleTapOnStationMap " + point,
            "click " + point + " CameraNewControlsScript.SimpleTapOnStationMap " + point);
        Partie.Aller(10);
        // Once the walk ends the player is at the first destination, 3, with the temple scene
        // open.
        Partie.Jouer("wait 4");
        Assert.Equal(3, pc.idStationOccupied);
        Assert.True(UIManager.uim.sceneTemple.activeSelf);
    }

    [Fact]
    public void SurUneStationDoubleEtAuRelaisLeDernierArriveJoueDabord()
    {
        Partie.JusquAuPlateau(4, 0, seed: 2);
        PlayerManager pm = PlayerManager.pmscript;
        // The double-station case needs a station that holds two players.
        Assert.Equal(2, Partie.Station(5).GetComponent<StationClass>().emplacements);

        // A et B sur la ferme double (B arrivé après), C et D plus loin
        PlayerClass a = Partie.Joueur(1), b = Partie.Joueur(2), c = Partie.Joueur(3), d = Partie.Joueur(4);
        Placer(a, 5, 1);
        Placer(b, 5, 2);
        Placer(c, 8, 1);
        Placer(d, 9, 1);
        // Both are at 5, furthest back. The higher ordre, B's 2, breaks the tie.
        Assert.Same(b.gameObject, pm.WhoIsFirst());

        // Au relais, tous arrivés : le dernier arrivé part le premier
        Placer(a, 14, 3);
        Placer(b, 14, 1);
        Placer(c, 14, 4);
        Placer(d, 14, 2);
        // At the relay the highest ordre, C's 4, leads.
        Assert.Same(c.gameObject, pm.WhoIsFirst());
    }

    /// <summary>
    /// Sets position and arrival order directly, with no walk and no turn change.
    /// </summary>
    static void Placer(PlayerClass pc, int station, int ordre)
    {
        pc.stationActuelle = Partie.Station(station);
        pc.idStationOccupied = station;
        pc.ordre = ordre;
    }

    [Fact]
    public void SurLaRouteAidoTokyoLesStationsSontRenumeroteesEtLaCarteSuit()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1, reglage: "set " + Partie.Solo + "Sens_Toggle 1");
        Assert.True(GameManager.gm.isAidoToTokyo);

        // L'ancien relais 54 est le départ, les journées et les ids sont inversés
        GameObject depart = PlateauManager.pm.stations[54];
        Assert.Equal("Station_0", depart.name);
        Assert.Equal("Journee1_TokyoAido", depart.transform.parent.name);
        Assert.Same(depart, Partie.Courant.stationActuelle);
        Assert.Same(PlateauManager.pm.stations[0], PlayerManager.pmscript.endRelais);
        // Ids run backwards from index 54: index 41 gets id 54 − 41 = 13.
        Assert.Equal(13, PlateauManager.pm.stations[41].GetComponent<StationClass>().id);

        // La carte montre la journée à l'envers, et un toucher sur la carte y déplace le joueur
        Assert.True(GameObject.Find("Points_Panel/Journee1_Aido_Panel").activeSelf);
        Assert.False(GameObject.Find("Points_Panel/Journee1_Panel").activeSelf);
        PlayerClass courant = Partie.Courant;
        string point = "map_Panel/Points_Panel/Journee1_Aido_Panel/Station_7_Point";
        Partie.Jouer("click " + point + " CameraNewControlsScript.SimpleTapOnStationMap " + point,
            "click " + point + " CameraNewControlsScript.SimpleTapOnStationMap " + point);
        Assert.Equal(7, courant.idStationOccupied);
        // Id 7 on this route is array index 54 − 7 = 47.
        Assert.Same(PlateauManager.pm.stations[47], courant.stationActuelle);

        // Le logo du relais d'arrivée monte d'un cran ; la journée 4, loin de la caméra, s'éteint
        string relais = "map_Panel/Points_Panel/Relais_Start_Point";
        RectTransform logo = GameObject.Find(relais + "/logo").GetComponent<RectTransform>();
        Vector2 avant = logo.anchoredPosition;
        // Lets the first player's walk end and the turn pass to the other.
        Partie.Jouer("wait 5");
        PlayerClass autre = Partie.Courant;
        Partie.Jouer("click " + relais + " CameraNewControlsScript.SimpleTapOnStationMap " + relais,
            "click " + relais + " CameraNewControlsScript.SimpleTapOnStationMap " + relais);
        Assert.Equal(13, autre.idStationOccupied);
        // The logo rises by exactly 20 units in y.
        Assert.Equal(avant + new Vector2(0, 20), logo.anchoredPosition);
        Assert.False(GameObject.Find("Stations/Journee4_TokyoAido").activeSelf);
    }
}
