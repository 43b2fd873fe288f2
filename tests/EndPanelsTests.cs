/*
 * Tests end-of-game scoring and the panels that show it. Each test sets up a board with
 * Partie.JusquAuPlateau and gives chosen players a traveller, cards, meal coins or temple
 * offerings. It then runs PlayerManager's scoring methods directly, or clicks through the UI with
 * Partie.Jouer and reads the texts shown. The expected totals are victory points plus end bonuses:
 * 10, 7 and 4 for the top temple donors, 2 for the other donors, 3 for each achievement, and 1
 * more for each of Mitsukuni's achievements. Players tied on points are ranked by how many
 * achievements they hold.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndPanelsTests
{
    /// <summary>
    /// Gives the player with this id the named traveller, found by PlayerManager.FindCharacter, and
    /// returns the player so the test can set its counters.
    /// </summary>
    static PlayerClass Voyageur(int id, CharacterClass.CharacterName nom)
    {
        PlayerClass pc = Partie.Joueur(id);
        pc.personnage = PlayerManager.pmscript.FindCharacter(nom);
        return pc;
    }

    /// <summary>
    /// Appends the first howmany cards of deck to the collection and leaves deck itself as it was,
    /// so the same cards can go to more than one player; GetRange throws when deck holds fewer than
    /// howmany.
    /// </summary>
    static void Donner(PlayerClass pc, System.Collections.Generic.List<CardClass> deck, int howmany)
    {
        pc.collection.AddRange(deck.GetRange(0, howmany));
    }

    [Fact]
    public void EnFinDePartieLeClassementMontreChaqueVoyageurAvecSesBonusEtLeTableauSesPremiers()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass kinko = Voyageur(1, CharacterClass.CharacterName.Kinko);
        PlayerClass mitsukuni = Voyageur(2, CharacterClass.CharacterName.Mitsukuni);
        PlayerClass hirotada = Voyageur(3, CharacterClass.CharacterName.Hirotada);
        kinko.pointDeVictoire = 20; kinko.offrandeTemple = 3; Donner(kinko, GameManager.gm.souvenirs, 1);   // temple 10, Collector 3
        mitsukuni.pointDeVictoire = 25; mitsukuni.offrandeTemple = 1; Donner(mitsukuni, GameManager.gm.rencontres, 1);   // 7, Chatterbox 3, +1
        hirotada.pointDeVictoire = 27; hirotada.howmanyCoinRepas = 2; Donner(hirotada, GameManager.gm.sourcesChaudes, 1);   // Gourmet 3, Bather 3

        // Marking the game over and then masking the action panel is what must bring up the
        // ranking panel checked below.
        GameManager.gm.isGameOver = true;
        UIManager.uim.MaskActionPanel();

        const string ligne = "UIManager/classement_Panel/Background_Image/Player";
        Assert.True(UIManager.uim.classement_Panel.activeSelf);
        // Mitsukuni ranks first: 25 + temple 7 + Chatterbox 3 + 1 = 36, a bonus of 11.
        Assert.Equal(new[] { "Mitsukuni", "36", "+11" }, new[] { Partie.Texte(ligne + "1_Panel/Nom_Text"), Partie.Texte(ligne + "1_Panel/Points/Text"), Partie.Texte(ligne + "1_Panel/Bonus/Text") });
        // 33 points each: two achievements before one
        Assert.Equal(new[] { "Hirotada", "33", "2" }, new[] { Partie.Texte(ligne + "2_Panel/Nom_Text"), Partie.Texte(ligne + "2_Panel/Points/Text"), Partie.Texte(ligne + "2_Panel/Accomplissements/Text") });
        // Kinko: 20 + temple 10 + Collector 3 = 33, a bonus of 13, placed after Hirotada on the
        // tie.
        Assert.Equal(new[] { "Kinko", "33", "+13" }, new[] { Partie.Texte(ligne + "3_Panel/Nom_Text"), Partie.Texte(ligne + "3_Panel/Points/Text"), Partie.Texte(ligne + "3_Panel/Bonus/Text") });
        // With only three players, the fourth row of the ranking stays hidden.
        Assert.False(GameObject.Find(ligne + "4_Panel").activeSelf);
        // resultats holds the player objects in ranking order.
        Assert.Equal(new[] { mitsukuni.gameObject, hirotada.gameObject, kinko.gameObject }, PlayerManager.pmscript.resultats);
        Assert.Contains(("achievement_traveler", 100.0), Social.reported);

        Partie.Jouer("click UIManager/canvas_UI/Bonus_Button UIManager.OpenLeaderboardAchievement");
        const string objectif = "UIManager/achievements_Panel/Background_Image/Content_Panel/Objectif_";
        // Each objective panel shows its first player's portrait: Hirotada for meals, with his 2
        // meal coins as the score, Mitsukuni for encounters, and Kinko for the temple (3 offerings
        // against 1).
        Assert.Same(hirotada.personnage.portrait, GameObject.Find(objectif + "Relais_Panel/Player1_Classement_Panel/Medaillon").GetComponent<Image>().sprite);
        Assert.Equal("2", Partie.Texte(objectif + "Relais_Panel/Player1_Classement_Panel/Score/Text"));
        Assert.Same(mitsukuni.personnage.portrait, GameObject.Find(objectif + "Rencontre_Panel/Player1_Classement_Panel/Medaillon").GetComponent<Image>().sprite);
        Assert.Same(kinko.personnage.portrait, GameObject.Find(objectif + "Temple_Panel/Player1_Classement_Panel/Medaillon").GetComponent<Image>().sprite);
    }

    [Fact]
    public void LaCollectionDuJoueurMontreSesCartesEtSesComptesPuisSeFerme()
    {
        Partie.JusquAuPlateau(1, 2, seed: 1);
        PlayerClass pc = Voyageur(1, CharacterClass.CharacterName.Hiroshige);
        pc.offrandeTemple = 2;
        CardClass souvenir = GameManager.gm.souvenirs.Find(c => c.echoppeFamille == CardClass.Familles.Culture);
        pc.collection.Add(souvenir);
        pc.collection.AddRange(GameManager.gm.panoramas.FindAll(c => c.panorama == CardClass.Panoramas.Montagne && c.pointDeVictoire <= 3));
        Donner(pc, GameManager.gm.repas, 1);
        Donner(pc, GameManager.gm.rencontres, 2);

        Partie.Jouer("click Player1_Infos PlayerInfosScript.OpenCollection");
        const string fond = "UIManager/collection_Panel/Background_Image/";
        const string content = fond + "Content_Panel/";
        Assert.True(UIManager.uim.collection_Panel.activeSelf);
        // The panel shows the traveller's name, the player's current coins and the 2 temple
        // offerings.
        Assert.Equal(new[] { "Hiroshige", "" + pc.piece, "2" }, new[] { Partie.Texte(fond + "Top_Panel/Nom_Text"), Partie.Texte(fond + "Left_Panel/Coin_Image/Text"), Partie.Texte(fond + "Left_Panel/Temple_Image/Text") });
        Assert.Equal("1", Partie.Texte(content + "Souvenir_Panel/Culture_Panel/Icon/Image/Text"));
        Image carte = GameObject.Find(content + "Souvenir_Panel/Culture_Panel/Carte1").GetComponent<Image>();
        // The filled card slot shows the souvenir's collection icon at full opacity.
        Assert.Equal((souvenir.iconCollection, 1f), (carte.sprite, carte.color.a));
        Assert.Equal("6", Partie.Texte(content + "Panorama_Panel/Montagne_Panel/Icon/Image/Text"));   // parts 1 to 3, as LaunchPan reads
        Assert.Equal("2", Partie.Texte(content + "Rencontre_Panel/Icon/Image/Text"));
        Assert.Equal(GameManager.gm.repas[0].nom, Partie.Texte(content + "Repas_Panel/RepasRelais_Panel/Card_Label0_Repas/Nom"));

        // A second click on the same player's button closes the panel again.
        Partie.Jouer("click Player1_Infos PlayerInfosScript.OpenCollection");
        Assert.False(UIManager.uim.collection_Panel.activeSelf);

        // Another player's collection starts empty
        Partie.Jouer("click Player2_Infos PlayerInfosScript.OpenCollection");
        Assert.Equal("0", Partie.Texte(content + "Souvenir_Panel/Culture_Panel/Icon/Image/Text"));
        // The same slot Image is reused for the other player and is made fully transparent when
        // there is no card to show.
        Assert.Equal(0f, carte.color.a);

        // The traveller's power panel
        Partie.Jouer("click UIManager/portraitJoueur_Panel/Pouvoir_Button UIManager.SetHiroshigePanel");
        // The power text shown is the localised text for the traveller's pouvoirDescription key.
        Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue(pc.personnage.pouvoirDescription), Partie.Texte("UIManager/characterPouvoir_Panel/Panel/PouvoirText_Panel/Text"));
        Assert.True(GameObject.Find("UIManager/characterPouvoir_Panel/Panel/Hiroshige_Panel").activeInHierarchy);
        Partie.Jouer("click UIManager/characterPouvoir_Panel/Close_Button UIManager.CloseCharacterPouvoirPanel");
        Assert.False(UIManager.uim.characterPouvoir_Panel.activeSelf);
    }

    [Fact]
    public void LeTempleDonne10_7_4PuisDeuxAuxAutresDonateursEtLesExAequoPartagentLaPlace()
    {
        Partie.JusquAuPlateau(1, 4, seed: 1);
        // Round one: two donors tie on 4 and both get 10, the 3 gets 7, the 2 gets 4 and the 1
        // gets the donor's 2. Round two: players with no offering get nothing, and the 2 gets 7
        // behind the two tied 5s.
        int[][] offrandes = { new[] { 4, 4, 3, 2, 1 }, new[] { 5, 0, 5, 0, 2 } };
        int[][] bonus = { new[] { 10, 10, 7, 4, 2 }, new[] { 10, 0, 10, 0, 7 } };
        for (int k = 0; k < 2; k++)
        {
            for (int id = 1; id <= 5; id++)
            {
                Partie.Joueur(id).offrandeTemple = offrandes[k][id - 1];
                // The bonus is cleared before each call, so every round is checked from zero.
                Partie.Joueur(id).bonusFinDePartie = 0;
            }
            PlayerManager.pmscript.ResultatTemple();
            for (int id = 1; id <= 5; id++)
            {
                Assert.Equal(bonus[k][id - 1], Partie.Joueur(id).bonusFinDePartie);
            }
        }
    }

    [Fact]
    public void LesAccomplissementsVontATousLesPremiersJamaisAZeroNiAuNeutreEtMitsukuniNeCompteQuUneFois()
    {
        Partie.JusquAuPlateau(1, 1, seed: 1);
        PlayerClass p1 = Voyageur(1, CharacterClass.CharacterName.Kinko);
        PlayerClass mitsukuni = Voyageur(2, CharacterClass.CharacterName.Mitsukuni);
        PlayerClass neutre = Partie.Joueur(3);
        // With these arguments player 3 is the neutral player, who must never receive an
        // achievement.
        Assert.True(neutre.isNeutre);
        p1.howmanyCoinRepas = 5; mitsukuni.howmanyCoinRepas = 5;   // Gourmet: both
        Donner(p1, GameManager.gm.souvenirs, 1); Donner(neutre, GameManager.gm.souvenirs, 3);   // Collector: p1, not the neutral
        Donner(mitsukuni, GameManager.gm.sourcesChaudes, 1);   // Bather: Mitsukuni; Chatterbox: nobody
        int points = mitsukuni.pointDeVictoire;

        PlayerManager.pmscript.DistributionDesAccomplissements();
        mitsukuni.personnage.PouvoirCallMethod(mitsukuni);   // as IAScript.FinDuTourIA does after it

        // p1 gets Gourmet 3 + Collector 3 = 6; the neutral player's 3 souvenirs do not take
        // Collector from p1.
        Assert.Equal(6, p1.bonusFinDePartie);
        Assert.Equal(8, mitsukuni.bonusFinDePartie);   // 3 + 3, and 1 for each of his 2 achievements
        // After both the distribution and the power have run, the points have risen by the 8
        // exactly once.
        Assert.Equal(points + 8, mitsukuni.pointDeVictoire);
        Assert.Equal(0, neutre.bonusFinDePartie);
        CardClass gourmet = p1.collection.Find(c => c.accomplissement == CardClass.Accomplissements.Gourmet);
        Assert.NotNull(gourmet);
        // Gourmet is shared: the same card object sits in both first players' collections.
        Assert.Contains(gourmet, mitsukuni.collection);
        // An achievement nobody qualified for stays in the game's pile, while one that was handed
        // out leaves it.
        Assert.Contains(GameManager.gm.accomplissements, c => c.accomplissement == CardClass.Accomplissements.Chatterbox);
        Assert.DoesNotContain(GameManager.gm.accomplissements, c => c.accomplissement == CardClass.Accomplissements.Gourmet);
    }
}
