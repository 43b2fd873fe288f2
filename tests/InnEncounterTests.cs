/*
 * Checks inn meals and encounter cards in a two-human game with seed 4, mostly by moving the
 * current traveller with Aller and replaying taps on meal positions and leave buttons. Before a
 * station is reached, the tests rearrange the decks in GameManager.gm (repas, rencontres) so the
 * card drawn there is known. Carte finds a card by name across both decks, and GuideEnTete moves a
 * chosen Annaibito card to the top of the encounter deck. Results are read back from player
 * fields, deck sizes and UI text, such as the cook's dialogue returned by Cuisinier.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InnEncounterTests
{
    /// <summary>
    /// The caller appends a position number: Repas + 1 gives ".../PositionRepas1".
    /// </summary>
    const string Repas = "tap CameraMenuRelais/Table/PositionRepas";
    /// <summary>
    /// Leaving the inn takes two clicks: Quitter, then Confirmer on the confirmation panel.
    /// </summary>
    const string Quitter = "click CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitRelais CanvasSceneRelais/ButtonLeaveStation_Panel/Leave_Button";
    const string Confirmer = "click CanvasSceneRelais/QuitRelais_Panel/Yes_Button UIManager.QuitRelais CanvasSceneRelais/QuitRelais_Panel/Yes_Button";

    static void Aller(int id)
    {
        // Moves the current traveller to station id, then waits 2 s so the station's scene is open
        // before the caller taps.
        Partie.Aller(id);
        Partie.Jouer("wait 2");
    }

    static string Cuisinier()
    {
        return UIManager.uim.sceneRelais.transform.FindChild("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text;
    }

    static CardClass Carte(string nom)
    {
        // First throws when no card in either deck has this name.
        return GameManager.gm.rencontres.Concat(GameManager.gm.repas).First(c => c.nom == nom);
    }

    // Le guide de ce panorama en tête de la pioche des rencontres
    static CardClass GuideEnTete(CardClass.Panoramas panorama)
    {
        // Removing the guide and reinserting it at index 0 keeps the deck size and puts the guide
        // on top. First throws if no Annaibito card for this panorama is in the deck.
        CardClass guide = GameManager.gm.rencontres.First(c => c.rencontreNom == CardClass.Rencontres.Annaibito && c.panorama == panorama);
        GameManager.gm.rencontres.Remove(guide);
        GameManager.gm.rencontres.Insert(0, guide);
        return guide;
    }

    [Fact]
    public void AuRelaisOnChoisitPuisMangeUnRepasEtLaJourneeSuivanteOuvreSurLeDernierArrive()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        Aller(14);

        // 2 joueurs : 3 repas sur la table, chacun avec son prix
        Assert.Equal(3, GameManager.gm.savedRepas.Count);
        CardClass repas = GameManager.gm.savedRepas[0];
        // Meal position 1 shows the first saved meal's cost as its price text.
        Assert.Equal("" + repas.cout, GameObject.Find("PositionRepas1").GetComponentsInChildren<Text>().First(t => t.name == "Prix_Text").text);

        // One tap only names the meal and its cost in the cook's dialogue; no points are given
        // yet.
        Partie.Jouer(Repas + 1);
        Assert.StartsWith(repas.nom + " : " + repas.cout, Cuisinier());
        Assert.Equal(0, pc.pointDeVictoire);

        int pieces = pc.piece;
        // The second tap on position 1 buys it. The two taps on position 2 afterwards change
        // nothing more: only repas.cout is paid, 6 points are gained, and the table keeps 2 meals
        // with position 1 emptied.
        Partie.Jouer(Repas + 1, Repas + 2, Repas + 2);
        Assert.Equal(6, pc.pointDeVictoire);
        Assert.Equal(pieces - repas.cout, pc.piece);
        Assert.Equal(repas.cout, pc.howmanyCoinRepas);
        Assert.Contains(repas, pc.collection);
        Assert.Equal(2, GameManager.gm.savedRepas.Count);
        Assert.Equal(0, GameObject.Find("PositionRepas1").transform.childCount);

        // L'autre joueur mange à son tour, le voyageur neutre arrive le dernier : il ouvre la journée 2
        Partie.Jouer(Quitter, Confirmer, "wait 3");
        Assert.NotSame(pc, Partie.Courant);
        PlayerClass autre = Partie.Courant;
        // The second human goes to the same inn and buys the meal now at position 1.
        Aller(14);
        Partie.Jouer(Repas + 1, Repas + 1, Quitter, Confirmer, "wait 3");
        Assert.Equal(6, autre.pointDeVictoire);
        Assert.True(Partie.Courant.isNeutre);
        Aller(14);
        Partie.Jouer("wait 6");
        // Once the neutral traveller, the last one, reaches the inn, journey 2 starts. That
        // traveller opens it with no cinematic, and every player's info marker is moved under the
        // map's inn start point.
        Assert.Equal(2, PlayerManager.pmscript.idJourney);
        Assert.True(Partie.Courant.isNeutre && Partie.Courant.isLastArrived);
        Assert.False(CameraNewControlsScript.ccs.isOnCinematic);
        Transform depart = UIManager.uim.map_Panel.transform.FindChild("Points_Panel/Relais_Start_Point");
        Assert.All(PlayerManager.pmscript.players, p => Assert.Same(depart, GameObject.Find(p.name + "_Infos").transform.parent));
    }

    [Fact]
    public void UnRepasDejaMangeOuTropCherEstRefuseKinkoPaieMoinsSatsukiEstInvitee()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        // Sushi is put on top of the meal deck and in the collection, so the meal at position 1 is
        // one already eaten.
        CardClass sushi = Carte("Sushi");
        GameManager.gm.repas.Remove(sushi);
        GameManager.gm.repas.Insert(0, sushi);
        pc.collection.Add(sushi);
        Aller(14);
        Partie.Jouer(Repas + 1, Repas + 1);
        Assert.Equal("You have already eaten this meal on your journey: choose another one.", Cuisinier());

        // One coin short of meal 2's cost: the cook refuses, and no points, meal or collection
        // card change.
        pc.piece = GameManager.gm.savedRepas[1].cout - 1;
        Partie.Jouer(Repas + 2, Repas + 2);
        Assert.Equal("Sorry, you cannot pay for this meal.", Cuisinier());
        Assert.Equal(0, pc.pointDeVictoire);
        Assert.Equal(3, GameManager.gm.savedRepas.Count);
        Assert.Single(pc.collection);

        // Kinko paie 1 pièce de moins ; à son arrivée, Satsuki se voit offrir un des repas
        pc.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Kinko);
        // As Kinko, the same meal costs one coin less, so the player's cost minus 1 coins fall to
        // exactly 0 and still earn 6 points.
        Partie.Jouer(Repas + 2, Repas + 2, Quitter, Confirmer, "wait 3");
        Assert.Equal(0, pc.piece);
        Assert.Equal(6, pc.pointDeVictoire);
        PlayerClass satsuki = Partie.Courant;
        satsuki.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Satsuki);
        satsuki.piece = 0;
        Aller(14);
        // Positions count from 1, so the offered meal's index in savedRepas plus one is tapped
        // twice. Satsuki, with 0 coins, still gains 6 points and pays nothing.
        Partie.Jouer(Repas + (GameManager.gm.savedRepas.IndexOf(UIManager.uim.repasOffert) + 1), Repas + (GameManager.gm.savedRepas.IndexOf(UIManager.uim.repasOffert) + 1));
        Assert.Equal(6, satsuki.pointDeVictoire);
        Assert.Equal(0, satsuki.piece);
    }

    [Fact]
    public void UneRencontreMontreSonPersonnageEtAnnaibitoOuvreLePanoramaQuIlDonne()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        // The mountain guide on top makes the encounter at station 4 draw it.
        CardClass guide = GuideEnTete(CardClass.Panoramas.Montagne);
        Aller(4);

        Assert.True(GameObject.Find("set_up_rencontres GFX/Annaibito").activeInHierarchy);
        Assert.Equal("I am a guide: let me show you a panorama you have not seen yet.", GameObject.Find("Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text);
        // Drawing the guide sets the mountain panorama to level 1, gives 1 point and one
        // encounter, and takes the card out of the deck.
        Assert.Equal(1, pc.niveauPanoramaMontagne);
        Assert.Equal(1, pc.pointDeVictoire);
        Assert.Equal(1, pc.howmanyRencontres);
        Assert.DoesNotContain(guide, GameManager.gm.rencontres);

        Partie.Jouer("click Dialogue_Panel/SuiteRencontre_Button", "wait 1.8");
        Assert.True(CameraNewControlsScript.ccs.scenePanoramas.activeSelf);
        // After 1.8 s the panorama scene is showing, and the guide's AudioSource last played the
        // clip named Montagne.
        Assert.Equal("Montagne", GameObject.Find("Annaibito/EffetRencontre").GetComponent<AudioSource>().played.Last().name);
    }

    [Fact]
    public void ApresUnPanoramaDeLaCollectionLePanoramaDuGuideRendLePlateauEtLeTourPasse()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        GuideEnTete(CardClass.Panoramas.Riziere);
        const string Bouton = "UIManager/collection_Panel/Background_Image/Content_Panel/Panorama_Panel/Riziere_Panel/Panorama_Button";
        const string QuitterPanorama = "click CanvasPanoramas/ButtonLeaveStation_Panel/Panel/Button CameraNewControlsScript.HidePanorama CanvasPanoramas/ButtonLeaveStation_Panel/Panel/Button";
        // A rice-field panorama is first opened from the collection panel and closed. The guide's
        // own panorama must then still hand back the board: both scenes off, the main camera on,
        // the turn passed.
        Partie.Jouer("click " + pc.name + "_Infos PlayerInfosScript.OpenCollection", "click " + Bouton + " CameraNewControlsScript.LaunchPan " + Bouton, "wait 1", QuitterPanorama, "wait 3");
        Aller(4);
        Partie.Jouer("click Dialogue_Panel/SuiteRencontre_Button", "wait 2.5", QuitterPanorama, "wait 3");
        Assert.False(CameraNewControlsScript.ccs.scenePanoramas.activeSelf);
        Assert.False(UIManager.uim.sceneRencontre.activeSelf);
        Assert.True(CameraNewControlsScript.ccs.GetComponent<Camera>().enabled);
        Assert.NotSame(pc, Partie.Courant);
    }

    [Fact]
    public void ChaqueRencontreDonneSonGainEtLesPouvoirsDeRencontreSAppliquent()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        int depart = pc.piece;
        // The three effects are applied directly with EffetRencontre, without visiting a station.
        // Together they give 4 points, 3 coins and a temple offering of 1.
        foreach (CardClass.Rencontres r in new[] { CardClass.Rencontres.Samurai, CardClass.Rencontres.Kuge, CardClass.Rencontres.Miko })
        {
            CardClass c = GameManager.gm.rencontres.First(x => x.rencontreNom == r);
            c.EffetRencontre(pc, r);
        }
        Assert.Equal(3 + 1, pc.pointDeVictoire);
        Assert.Equal(depart + 3, pc.piece);
        Assert.Equal(1, pc.offrandeTemple);

        // Annaibito d'un panorama fini : la partie suivante de celui où le joueur est le plus avancé
        pc.niveauPanoramaRiziere = 3;
        pc.niveauPanoramaMer = 2;
        CardClass guide = GameManager.gm.rencontres.First(x => x.rencontreNom == CardClass.Rencontres.Annaibito && x.panorama == CardClass.Panoramas.Riziere);
        guide.EffetRencontre(pc, guide.rencontreNom);
        // The rice field at 3 counts as finished, so the guide raises the sea from 2 to 3, worth 3
        // points: 4 + 3 = 7 points and 4 encounters.
        Assert.Equal(3, pc.niveauPanoramaMer);
        Assert.Equal(4 + 3, pc.pointDeVictoire);
        Assert.Equal(4, pc.howmanyRencontres);

        // Umegae : 1 point et 1 pièce avant la rencontre ; Yoshiyasu en pioche 2, garde la première
        pc.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Umegae);
        GameManager.gm.rencontres.Insert(0, Carte("Samurai"));
        // ExecuterActionStation runs station 4's action directly. With Umegae and the Samurai on
        // top, points reach 7 + 1 + 3 = 11 and coins rise by one more.
        Partie.Station(4).GetComponent<StationClass>().ExecuterActionStation(pc.gameObject);
        Assert.Equal(7 + 1 + 3, pc.pointDeVictoire);
        Assert.Equal(depart + 4, pc.piece);
        pc.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Yoshiyasu);
        int taille = GameManager.gm.rencontres.Count;
        CardClass premiere = GameManager.gm.rencontres[0], seconde = GameManager.gm.rencontres[1];
        // As Yoshiyasu, the first card is kept and the second goes to the bottom of the deck,
        // which shrinks by one.
        Partie.Station(4).GetComponent<StationClass>().ExecuterActionStation(pc.gameObject);
        Assert.Same(premiere, pc.collection.Last(x => x.categorie == CardClass.Categories.Rencontre));
        Assert.Equal((taille - 1, seconde), (GameManager.gm.rencontres.Count, GameManager.gm.rencontres.Last()));
        Assert.Equal(6, pc.howmanyRencontres);

        // Chuubei : une rencontre au premier relais du milieu
        PlayerClass chuubei = Partie.Courant;
        chuubei.personnage = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Chuubei);
        // Kuge on top fixes the encounter at inn 14. The 3-coin gain and the visible Chuubei power
        // panel show that the encounter took place.
        GameManager.gm.rencontres.Insert(0, Carte("Kuge"));
        int pieces = chuubei.piece;
        Aller(14);
        Assert.Equal(pieces + 3, chuubei.piece);
        Assert.True(UIManager.uim.characterPouvoir_Panel.transform.FindChild("Panel/Chuubei_Panel").gameObject.activeSelf);
    }

    [Fact]
    public void LeShokuninOffreUnSouvenirDeLaPioche()
    {
        Partie.JusquAuPlateau(2, 0, seed: 4);
        PlayerClass pc = Partie.Courant;
        CardClass souvenir = GameManager.gm.souvenirs[0];
        CardClass artisan = Carte("Shokunin");
        artisan.EffetRencontre(pc, artisan.rencontreNom);
        // The first souvenir in the deck becomes shokuninItem, leaves the deck and ends last in
        // the collection. Coins stay at the character's starting pieces, and 1 point is gained.
        Assert.Same(souvenir, artisan.shokuninItem);
        Assert.DoesNotContain(souvenir, GameManager.gm.souvenirs);
        Assert.Same(souvenir, pc.collection.Last());
        Assert.Equal(pc.personnage.pieces, pc.piece);
        Assert.Equal(1, pc.pointDeVictoire);
    }
}
