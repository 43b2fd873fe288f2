/*
 * Plays panorama, farm and hot-spring stations through the Partie helpers, then checks scores,
 * coins, collections and the UI. Each test reloads the board with a fixed seed and takes the
 * player to move through Humain. It moves with Partie.Aller and waits before asserting, because
 * station scenes and turn changes only finish after time passes. Some tests write player fields
 * such as niveauPanoramaRiziere or personnage directly, so a later visit can be checked without
 * playing the earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanoramaFarmSpringTests
{
    /// <summary>
    /// Score text of the panorama scene, read as the level reached over the panorama's length: 1/3
    /// after a first Riziere part, 4/4 when Montagne goes from 3 to 4, 5/5 when Mer goes from 4 to
    /// 5.
    /// </summary>
    const string Score = "ScenePanoramas/CanvasPanoramas/Recompense_Panel/Image/Image/ScorePanorama_Text";
    /// <summary>
    /// The same path serves as the click target and as the argument passed to
    /// CameraNewControlsScript.HidePanorama.
    /// </summary>
    const string Quitter = "CanvasPanoramas/ButtonLeaveStation_Panel/Panel/Button";

    // The human whose turn it is (when the neutral traveller plays, it steps to the first shop)
    static PlayerClass Humain()
    {
        // Moving the neutral traveller to station 1 and waiting a second hands the turn on, so
        // Courant is re-read only after that.
        if (Partie.Courant.isNeutre)
        {
            Partie.Aller(1);
            Partie.Jouer("wait 1");
        }
        return Partie.Courant;
    }

    [Fact]
    public void UnPanoramaMontreLaPartiePriseEtLaCompte()
    {
        // Two humans and no AI, so once the neutral traveller has moved, the player to move is
        // human.
        Partie.JusquAuPlateau(2, 0, seed: 1);

        PlayerClass premier = Humain();
        Partie.Aller(2);
        // The score text and the Riziere card are only checked after this wait; the points equal
        // the card's 1 point.
        Partie.Jouer("wait 3");
        Assert.Equal("1/3", Partie.Texte(Score));
        Assert.Equal(1, premier.pointDeVictoire);
        Assert.Contains(premier.collection, c => c.categorie == CardClass.Categories.Panorama && c.panorama == CardClass.Panoramas.Riziere && c.pointDeVictoire == 1);

        // Quitter le panorama passe la main
        Partie.Jouer("click " + Quitter + " CameraNewControlsScript.HidePanorama " + Quitter, "wait 4");
        Assert.False(GameObject.Find("ScenePanoramas").activeSelf);
        Assert.NotSame(premier, Partie.Courant);

        // Une deuxième visite (nouvelle partie, la première partie déjà prise) : la partie suivante
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass second = Humain();
        // Level 1 means the first part is already held, so this visit yields the second: text 2/3,
        // 2 points, level raised to 2.
        second.niveauPanoramaRiziere = 1;
        Partie.Aller(2);
        Partie.Jouer("wait 3");
        Assert.Equal("2/3", Partie.Texte(Score));
        Assert.Equal(2, second.pointDeVictoire);
        Assert.Equal(2, second.niveauPanoramaRiziere);
    }

    [Fact]
    public void UneFermeDonneTroisPiecesPuisPasseLaMain()
    {
        // With seed 2, the farm at station 5 pays its 3 coins as soon as the move is made, before
        // any wait; the turn passes only after wait 4.
        Partie.JusquAuPlateau(2, 0, seed: 2);
        PlayerClass pc = Humain();
        // Coins before the move, so the check below is relative to whatever this player starts
        // with.
        int pieces = pc.piece;

        Partie.Aller(5);
        Assert.Equal(pieces + 3, pc.piece);

        Partie.Jouer("wait 4");
        Assert.NotSame(pc, Partie.Courant);

        // Le tour d'après, un panorama ouvert depuis la collection puis quitté rend le plateau
        string pan = "UIManager/collection_Panel/Background_Image/Content_Panel/Panorama_Panel/Riziere_Panel/Panorama_Button";
        // Opens the collection, launches the Riziere panorama from its button and leaves it; the
        // checks show the main camera re-enabled and the map panel shown again.
        Partie.Jouer("click UIManager/canvas_UI/Collection_Button UIManager.OpenCollection", "click " + pan + " CameraNewControlsScript.LaunchPan " + pan, "wait 1",
            "click " + Quitter + " CameraNewControlsScript.HidePanorama " + Quitter, "wait 2");
        Assert.True(CameraNewControlsScript.ccs.GetComponent<Camera>().enabled);
        Assert.True(GameObject.Find("map_Panel").GetComponent<Animator>().GetBool("isShow"));
    }

    [Fact]
    public void UneSourceChaudeDonneSesPointsEtUnDePlusAMitsukuni()
    {
        Partie.JusquAuPlateau(2, 0, seed: 3);
        // Top of the hot-spring pile before the move. Afterwards this card is both in the
        // collection and at the end of the pile, and the pile still holds 12 cards.
        CardClass dessus = GameManager.gm.sourcesChaudes[0];

        PlayerClass pc = Humain();
        Partie.Aller(7);
        // A spring card here is worth 2 or 3 points, and the player scores exactly that value.
        Assert.InRange(pc.pointDeVictoire, 2, 3);
        Assert.Equal(dessus.pointDeVictoire, pc.pointDeVictoire);
        Assert.Equal(1, pc.howmanySourcesChaudes);
        Assert.Contains(dessus, pc.collection);
        Assert.Same(dessus, GameManager.gm.sourcesChaudes[GameManager.gm.sourcesChaudes.Count - 1]);
        Assert.Equal(12, GameManager.gm.sourcesChaudes.Count);

        Partie.Jouer("wait 4");
        PlayerClass mitsukuni = Humain();
        // Mitsukuni is given by assigning personnage directly. At station 13 this character scores
        // the top card's points plus one.
        mitsukuni.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Mitsukuni);
        // Re-read the top, since the previous top card now sits at the end of the pile.
        dessus = GameManager.gm.sourcesChaudes[0];
        Partie.Aller(13);
        Assert.Equal(dessus.pointDeVictoire + 1, mitsukuni.pointDeVictoire);
    }

    [Fact]
    public void UnPanoramaCompletNePeutEtreChoisi()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass pc = Humain();
        // 3, 4 and 5 are the full lengths of Riziere, Montagne and Mer, matching the 3/3, 4/4 and
        // 5/5 score texts.
        pc.niveauPanoramaRiziere = 3;
        pc.niveauPanoramaMontagne = 4;
        pc.niveauPanoramaMer = 5;

        // Riziere is full, so station 2 is refused and the player stays on station 0.
        Partie.Aller(2);
        Assert.Equal(0, pc.idStationOccupied);
        // Stations 6 (Montagne) and 9 (Mer) are refused too: DeplacerJoueurSurStation returns
        // false and the player does not move.
        Assert.False(PlayerManager.pmscript.DeplacerJoueurSurStation(Partie.Station(6)));
        Assert.False(PlayerManager.pmscript.DeplacerJoueurSurStation(Partie.Station(9)));

        // Lowering Mer to 4 reopens station 9, where the last part gives 5/5.
        pc.niveauPanoramaMer = 4;
        Partie.Aller(9);
        Partie.Jouer("wait 3");
        Assert.Equal(9, pc.idStationOccupied);
        Assert.Equal("5/5", Partie.Texte(Score));
    }

    [Fact]
    public void SeulLePremierAFinirUnPanoramaPrendSonAccomplissement()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass premier = Humain();
        premier.niveauPanoramaMontagne = 3;
        Partie.Aller(6);
        Partie.Jouer("wait 3");
        Assert.Equal("4/4", Partie.Texte(Score));
        // The fourth part's 4 points plus 3 from the PanoramaMontagne accomplishment, which leaves
        // the shared accomplishments list for this player's collection.
        Assert.Equal(4 + 3, premier.pointDeVictoire);
        Assert.Contains(premier.collection, c => c.accomplissement == CardClass.Accomplissements.PanoramaMontagne);
        Assert.DoesNotContain(GameManager.gm.accomplissements, c => c.accomplissement == CardClass.Accomplissements.PanoramaMontagne);

        // Le second à le finir (ici une IA : l'effet seul) n'a que la partie
        PlayerClass second = Partie.Joueur(premier.id == 1 ? 2 : 1);
        second.isIA = true;
        second.niveauPanoramaMontagne = 3;
        // Runs the station effect on the GameObject directly, with no walk. With the
        // accomplishment already taken, only the part's 4 points arrive.
        Partie.Station(6).GetComponent<StationClass>().ExecuterActionStation(second.gameObject);
        Assert.Equal(4, second.pointDeVictoire);
        Assert.DoesNotContain(second.collection, c => c.accomplissement == CardClass.Accomplissements.PanoramaMontagne);
    }
}
