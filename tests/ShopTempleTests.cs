/*
 * Checks the shop, the temple and souvenir scoring. Arreter reloads a two-human game, gives the
 * current player a named character and taps station 1 or 3 twice, so the shop or temple scene is
 * open when the test starts. Souvenir reads the card bound to one shop slot. The tests tap objects
 * and press leave buttons with fixed command strings, then compare coins, points, collections and
 * the shared decks. One test calls CardClass.AcheterSouvenir directly, outside the UI, to score a
 * fixed sequence of families.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTempleTests
{
    const string Etablit = "SceneEchoppe/Etablit/";
    /// <summary>
    /// Each click command names the button path, the handler, and the same path again as its
    /// argument.
    /// </summary>
    const string QuitterEchoppe = "click SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitEchoppe SceneEchoppe/Canvas/ButtonLeaveStation_Panel/Leave_Button";
    const string QuitterTemple = "click CanvasTemple/ButtonLeaveStation_Panel/Leave_Button UIManager.QuitTemple CanvasTemple/ButtonLeaveStation_Panel/Leave_Button";

    // Le joueur courant prend ce voyageur et s'arrête à la station (1 : échoppe, 3 : temple)
    static PlayerClass Arreter(string voyageur, int station)
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass pc = Partie.Courant;
        // The character is set before the move, so its effects on entering the station apply, such
        // as Hirotada's first offering.
        PlayerManager.pmscript.ChoseCharacterPlayer(pc, voyageur);
        // The first tap selects the station and the second moves there; wait 3 lets the station
        // scene open.
        Partie.Jouer("tap Stations/Journee1_TokyoAido/Station_" + station, "tap Stations/Journee1_TokyoAido/Station_" + station, "wait 3");
        return pc;
    }

    static CardClass Souvenir(int i)
    {
        // The three slots are named Souvenir1 to Souvenir3.
        return GameObject.Find(Etablit + "Souvenir" + i).GetComponent<ItemSouvenirEchoppeScript>().cardAttributed;
    }

    [Fact]
    public void AlEchoppeUnTapMontreLesPointsUnSecondAcheteEtLesAutresRetournentSousLaPioche()
    {
        PlayerClass pc = Arreter("Chuubei", 1);
        string marchand = Etablit + "Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text";

        // On arrival three cards are drawn into selectedCards and 21 stay in the deck; after one
        // purchase the two others go back, giving 23.
        Assert.Equal(3, GameManager.gm.selectedCards.Count);
        Assert.Equal(21, GameManager.gm.souvenirs.Count);
        for (int i = 1; i <= 3; i++)
        {
            Assert.Same(GameManager.gm.selectedCards[i - 1], Souvenir(i));
            Assert.Equal(Souvenir(i).nom, Partie.Texte(Etablit + "Souvenir" + i + "/Panneauprix/Souvenir_Canvas/Souvenir_Name/Name_Text"));
            // coin3 is active exactly when the card costs at least 2.
            Assert.Equal(Souvenir(i).cout >= 2, GameObject.Find(Etablit + "Souvenir" + i + "/Panneauprix/Souvenir_Canvas/Souvenir_Price/coin3").activeSelf);
        }

        CardClass achat = Souvenir(1);
        // The first tap only previews: the points label shows +1 and the player's 4 coins are
        // untouched.
        Partie.Jouer("tap " + Etablit + "Souvenir1/Objet");
        Assert.Equal("+1", Partie.Texte(Etablit + "Souvenir1/Panneauprix/Souvenir_Canvas/Souvenir_Name/cartouche_PV_img/PV_Text"));
        Assert.Equal(4, pc.piece);
        // The second tap on the same object buys: the cost is paid, 1 point is scored and the card
        // is the whole collection.
        Partie.Jouer("tap " + Etablit + "Souvenir1/Objet");
        Assert.Equal(4 - achat.cout, pc.piece);
        Assert.Equal(1, pc.pointDeVictoire);
        Assert.Equal(new[] { achat }, pc.collection);

        // Le souvenir acheté ne se touche plus : pas de second achat
        Partie.Jouer("tap " + Etablit + "Souvenir1/Objet", "tap " + Etablit + "Souvenir1/Objet");
        Assert.Equal(4 - achat.cout, pc.piece);
        Assert.Equal(new[] { achat }, pc.collection);

        // Trop peu de pièces : le marchand s'excuse et rien ne change
        pc.piece = 0;
        Partie.Jouer("tap " + Etablit + "Souvenir2/Objet", "tap " + Etablit + "Souvenir2/Objet");
        Assert.Equal("Sorry, you cannot pay for this one.", Partie.Texte(marchand));
        Assert.Equal(0, pc.piece);
        Assert.Equal(1, pc.pointDeVictoire);
        Assert.Single(pc.collection);

        // Saved before leaving, since leaving empties selectedCards.
        CardClass[] autres = { Souvenir(2), Souvenir(3) };
        Partie.Jouer(QuitterEchoppe, "wait 3");
        Assert.Empty(GameManager.gm.selectedCards);
        Assert.Equal(23, GameManager.gm.souvenirs.Count);
        // The two unbought cards are the last two of the deck in no fixed order, so both sides are
        // sorted by id.
        Assert.Equal(autres.OrderBy(c => c.id), GameManager.gm.souvenirs.Skip(21).OrderBy(c => c.id));
        Assert.False(UIManager.uim.sceneShop.activeSelf);
    }

    [Fact]
    public void AuTempleChaquePieceToucheeEstDonneeEtPartirSansDonnerEstRefuse()
    {
        // Hirotada : une pièce de la réserve est offerte en son nom en entrant
        PlayerClass pc = Arreter("Hirotada", 3);
        string miko = "CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text";
        // After the offering made on entry the player has 8 coins, offrandeTemple 1 and 1 point:
        // one point per coin offered so far.
        Assert.Equal(8, pc.piece);
        Assert.Equal(1, pc.offrandeTemple);
        Assert.Equal(1, pc.pointDeVictoire);

        // Leaving is refused although offrandeTemple is already 1; the scene stays open and the
        // miko text asks for a coin.
        Partie.Jouer(QuitterTemple, "wait 2");
        Assert.Equal("You have to give at least one coin to the temple.", Partie.Texte(miko));
        Assert.True(UIManager.uim.sceneTemple.activeSelf);

        // La pièce donnée, touchée à nouveau, ne donne rien
        Partie.Jouer("tap CameraMenuTemple/Coffre/Pieces/Coin1", "tap CameraMenuTemple/Coffre/Pieces/Coin1", "wait 1.2");
        // Worked: 8 coins and offering 1 become 7 and 2 after Coin1, with points following the
        // offering.
        Assert.Equal(7, pc.piece);
        Assert.Equal(2, pc.offrandeTemple);
        Assert.Equal(2, pc.pointDeVictoire);
        // The first donator slot shows the player's offering total and the character's portrait.
        Assert.Equal("2", Partie.Texte("DonatorImage1/Text"));
        Assert.Equal(pc.personnage.portrait, GameObject.Find("DonatorImage1").GetComponent<Image>().sprite);
        // One tap on a new coin is enough to give it: 6 coins, offering 3, 3 points.
        Partie.Jouer("tap CameraMenuTemple/Coffre/Pieces/Coin2", "wait 1.2");
        Assert.Equal(6, pc.piece);
        Assert.Equal(3, pc.offrandeTemple);
        Assert.Equal(3, pc.pointDeVictoire);

        Partie.Jouer(QuitterTemple, "wait 3");
        Assert.False(UIManager.uim.sceneTemple.activeSelf);
        // Having given coins, the player now leaves, and ranks first in ClassementTemple.
        Assert.Equal(new[] { pc.gameObject }, PlayerManager.pmscript.ClassementTemple().Take(1));
    }

    [Fact]
    public void LesSouvenirsMarquent1357ParEnsembleEtUneFamilleRepeteeOuvreUnEnsemble()
    {
        Partie.JusquAuPlateau(2, 0, seed: 1);
        PlayerClass pc = Partie.Joueur(1);
        // 20 coins cover all six purchases.
        pc.piece = 20;
        int[] points = { 1, 3, 1, 5, 7, 3 };
        CardClass.Familles[] familles = { CardClass.Familles.Accessoire, CardClass.Familles.Vetement, CardClass.Familles.Accessoire, CardClass.Familles.Culture, CardClass.Familles.Nourriture, CardClass.Familles.Vetement };
        int depense = 0;
        for (int i = 0; i < familles.Length; i++)
        {
            // Takes the first deck card of the wanted family that the player does not hold yet, so
            // repeated families get distinct cards.
            CardClass card = GameManager.gm.souvenirs.First(c => c.echoppeFamille == familles[i] && !pc.collection.Contains(c));
            int avant = pc.pointDeVictoire;
            card.AcheterSouvenir(pc, card);
            depense += card.cout;
            // Families Accessoire, Vetement, Accessoire, Culture, Nourriture, Vetement: set 1
            // gains Accessoire, Vetement, Culture and Nourriture, scoring 1, 3, 5 and 7. The
            // second Accessoire opens set 2 at 1, and the second Vetement adds 3 there.
            Assert.Equal(points[i], pc.pointDeVictoire - avant);
        }
        Assert.Equal(20 - depense, pc.piece);
        // Hence set 1 holds 4 cards, set 2 holds 2 and set 3 is empty.
        Assert.Equal(4, PlayerManager.pmscript.FindASouvenirSet(pc, 1).Count);
        Assert.Equal(2, PlayerManager.pmscript.FindASouvenirSet(pc, 2).Count);
        Assert.Empty(PlayerManager.pmscript.FindASouvenirSet(pc, 3));
        Assert.Equal(6, pc.howmanySouvenirs);
        // The per-family counters read 2, 2, 1, 1, and IAScript's accessory index matches the
        // player's.
        Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { pc.ind_accessoire, pc.ind_vetement, pc.ind_culture, pc.ind_nourriture });
        Assert.Equal(2, pc.GetComponent<IAScript>().indiceCollectionAccessoire);
    }

    [Fact]
    public void SasayakkoAchetePlusieursSouvenirsLeMoinsCherOffertEtZenEmonEnPaieUnAUnePiece()
    {
        PlayerClass pc = Arreter("Sasayakko", 1);
        int c1 = Souvenir(1).cout, c2 = Souvenir(2).cout;
        Partie.Jouer("tap " + Etablit + "Souvenir1/Objet", "tap " + Etablit + "Souvenir1/Objet");
        // Sasayakko starts here with 5 coins.
        Assert.Equal(5 - c1, pc.piece);
        Partie.Jouer("tap " + Etablit + "Souvenir2/Objet", "tap " + Etablit + "Souvenir2/Objet");
        // After two purchases the total paid is the higher of the two costs; the cheaper souvenir
        // comes free.
        Assert.Equal(5 - System.Math.Max(c1, c2), pc.piece);
        Assert.Equal(2, pc.collection.Count);

        pc = Arreter("ZenEmon", 1);
        // cher is the slot with the highest cost (the lowest slot on ties), and autre is the next
        // slot, wrapping: cher 2 gives 3, cher 3 gives 1.
        int cher = Enumerable.Range(1, 3).OrderByDescending(i => Souvenir(i).cout).First();
        int autre = cher % 3 + 1;
        int cout = Souvenir(autre).cout;
        Partie.Jouer("tap " + Etablit + "Souvenir" + cher + "/Objet", "tap " + Etablit + "Souvenir" + cher + "/Objet");
        // ZenEmon starts with 6 coins; his first souvenir costs 1 whatever its price, even the
        // dearest.
        Assert.Equal(6 - 1, pc.piece);
        Partie.Jouer("tap " + Etablit + "Souvenir" + autre + "/Objet", "tap " + Etablit + "Souvenir" + autre + "/Objet");
        // The second purchase is paid in full.
        Assert.Equal(6 - 1 - cout, pc.piece);
    }
}
