/*
 * Holds one card's data and applies what happens when a player gains it: buying a souvenir,
 * resolving an encounter, or eating a meal at the relay. Coins and points go through
 * PlayerManager.pmscript, and each gain shows a notification through UIManager.uim. The Shokunin
 * encounter draws a souvenir, credits its price and then reuses AcheterSouvenir. Annaibito relies
 * on the static panorama helpers, which read the player's three panorama levels. PrixRepas sets
 * the price that EffetRepasRelais charges.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardClass : MonoBehaviour {

    public enum Categories {
        Souvenir,
        Repas,
        SourceChaude,
        Rencontre,
        Panorama,
        Accomplissement
    };

    public enum Familles {
        Accessoire,
        Vetement,
        Culture,
        Nourriture
    };

    public enum Rencontres {
        Annaibito,
        Shokunin,
        Samurai,
        Kuge,
        Miko
    };

    public enum Panoramas {
        Riziere,
        Montagne,
        Mer
    };

    public enum Accomplissements {
        Aucun,
        PanoramaRiziere,
        PanoramaMontagne,
        PanoramaMer,
        Gourmet,
        Chatterbox,
        Collector,
        Bather
    };

    #region Données de la carte
    public int id;
    public string nom;
    public string description;              // Clé de traduction
    public Categories categorie;
    public int cout;
    public int pointDeVictoire;             // Source chaude, repas, partie de panorama, accomplissement
    public Familles echoppeFamille;
    public Rencontres rencontreNom;
    public Panoramas panorama;
    public Accomplissements accomplissement;
    public CardClass shokuninItem;          // Souvenir offert par le Shokunin
    #endregion

    #region Visuels
    public Sprite sprite;
    public Sprite iconCollection;
    public Sprite familleSprite;
    public Sprite rencontreGain;
    public GameObject prefab;
    public GameObject prefabRepasMenuRelais;
    #endregion

    // Achat d'un souvenir à l'échoppe (les prix de Sasayakko et ZenEmon sont réglés par l'appelant)
    public void AcheterSouvenir(PlayerClass player, CardClass card) {
        // The price is taken unconditionally, before any set is searched, and this method checks
        // no balance.
        player.piece -= card.cout;

        // La carte rejoint le premier ensemble sans sa famille : 1, 3, 5 ou 7 points selon sa place
        int index = 1;
        List<CardClass> ensemble = PlayerManager.pmscript.FindASouvenirSet(player, index);
        // Scans sets 1, 2, 3 and so on, and stops at the first whose cards share no family with
        // the new card. The loop ends only when FindASouvenirSet returns such a list.
        while (ensemble.Exists(c => c.echoppeFamille == card.echoppeFamille)) {
            index++;
            ensemble = PlayerManager.pmscript.FindASouvenirSet(player, index);
        }
        // Counted before the card is added, so a set already holding 2 souvenirs gives 2*2+1 = 5
        // points and an empty one gives 1.
        int points = 2 * ensemble.Count + 1;

        player.collection.Add(card);
        player.howmanySouvenirs++;
        // Only AI players carry IAScript, and their per-family indices are kept in step with the
        // player's counters.
        IAScript ia = player.GetComponent<IAScript>();
        switch (card.echoppeFamille) {
            case Familles.Accessoire:
                player.ind_accessoire++;
                if (ia) ia.indiceCollectionAccessoire++;
                break;
            case Familles.Vetement:
                player.ind_vetement++;
                if (ia) ia.indiceCollectionVetement++;
                break;
            case Familles.Culture:
                player.ind_culture++;
                if (ia) ia.indiceCollectionCulture++;
                break;
            case Familles.Nourriture:
                player.ind_nourriture++;
                if (ia) ia.indiceCollectionNourriture++;
                break;
        }

        PlayerManager.pmscript.AddVictoryPoints(player, points);
        UIManager.uim.CreateCardNotification(player, card);
    }

    #region Rencontre
    // Effet d'une carte rencontre
    public void EffetRencontre(PlayerClass player, Rencontres rencontre) {
        // La carte rejoint la collection avant le souvenir du Shokunin (dernière carte montrée)
        player.collection.Add(this);
        player.howmanyRencontres++;
        UIManager.uim.CreateCardNotification(player, this);

        switch (rencontre) {
            case Rencontres.Annaibito:
                // La partie du panorama de la carte, ou d'un autre s'il est fini
                Panoramas partie = panorama;
                // By short-circuit, the most advanced unfinished panorama replaces the card's own
                // only when that one is complete, and nothing is taken if all three are. For
                // example, levels 3, 2, 4 with a Riziere card give Mer.
                if (PanoramaComplet(player, partie) && !PanoramaLePlusAvance(player, out partie)) {
                    break;
                }
                PlayerManager.pmscript.PrendrePartiePanorama(player, partie);
                break;
            case Rencontres.Shokunin:
                // Un souvenir offert : le joueur reçoit son prix et l'achète
                shokuninItem = GameManager.gm.PiocherUneCarteAuDessus(GameManager.gm.souvenirs);
                if (shokuninItem) {
                    // The price is credited first so the deduction in AcheterSouvenir nets to
                    // zero, and the player still scores the set points.
                    player.piece += shokuninItem.cout;
                    shokuninItem.AcheterSouvenir(player, shokuninItem);
                }
                break;
            case Rencontres.Samurai:
                PlayerManager.pmscript.AddVictoryPoints(player, 3);
                break;
            case Rencontres.Kuge:
                PlayerManager.pmscript.AddCoins(player, 3);
                UIManager.uim.CreateCoinNotification(player, 3);
                break;
            case Rencontres.Miko:
                // Une pièce de la réserve offerte au temple au nom du joueur
                player.offrandeTemple++;
                PlayerManager.pmscript.AddVictoryPoints(player, 1);
                UIManager.uim.CreateTempleNotification(player, 1);
                break;
        }
    }
    #endregion

    #region Panoramas
    /// <summary>
    /// The thresholds differ per panorama: 3 parts for Riziere, 4 for Montagne and 5 for Mer, which
    /// the default branch handles.
    /// </summary>
    public static bool PanoramaComplet(PlayerClass player, Panoramas panorama) {
        switch (panorama) {
            case Panoramas.Riziere:
                return player.niveauPanoramaRiziere >= 3;
            case Panoramas.Montagne:
                return player.niveauPanoramaMontagne >= 4;
            default:
                return player.niveauPanoramaMer >= 5;
        }
    }

    public static int NiveauPanorama(PlayerClass player, Panoramas panorama) {
        switch (panorama) {
            case Panoramas.Riziere:
                return player.niveauPanoramaRiziere;
            case Panoramas.Montagne:
                return player.niveauPanoramaMontagne;
            default:
                return player.niveauPanoramaMer;
        }
    }

    // Le panorama inachevé où le joueur est le plus avancé (faux s'ils sont tous finis)
    public static bool PanoramaLePlusAvance(PlayerClass player, out Panoramas panorama) {
        // Stays Riziere when every panorama is complete and false is returned.
        panorama = Panoramas.Riziere;
        bool trouve = false;
        foreach (Panoramas p in new[] { Panoramas.Riziere, Panoramas.Montagne, Panoramas.Mer }) {
            // The first unfinished panorama is taken unconditionally, then a later one replaces it
            // only with a strictly higher level. Ties therefore go to the earlier of Riziere,
            // Montagne, Mer, so levels 2, 2, 1 give Riziere.
            if (!PanoramaComplet(player, p) && (!trouve || NiveauPanorama(player, p) > NiveauPanorama(player, panorama))) {
                panorama = p;
                trouve = true;
            }
        }
        return trouve;
    }
    #endregion

    #region Relais
    // Prix d'un repas pour le joueur : Kinko paie 1 pièce de moins, le repas offert à Satsuki est gratuit
    public int PrixRepas(PlayerClass player) {
        // For Satsuki, an AI pays nothing for any meal, while a human eats free only the meal
        // picked as repasOffert.
        if (player.personnage.nom == CharacterClass.CharacterName.Satsuki && (player.isIA || this == UIManager.uim.repasOffert)) {
            return 0;
        }
        if (player.personnage.nom == CharacterClass.CharacterName.Kinko) {
            return cout - 1;
        }
        return cout;
    }

    /// <summary>
    /// Matches by name among Repas cards, so another instance of the same meal also counts as
    /// eaten.
    /// </summary>
    public bool DejaMange(PlayerClass player) {
        foreach (CardClass card in player.collection) {
            if (card.categorie == Categories.Repas && card.nom == nom) {
                return true;
            }
        }
        return false;
    }

    // Achat d'un repas au relais
    public void EffetRepasRelais(PlayerClass player, CardClass card) {
        // Everything here uses the card argument, not this instance, for price, collection and
        // points.
        int prix = card.PrixRepas(player);
        // A free meal moves no coins but is still added, as 0, to the meal-spending tally.
        if (prix > 0) {
            PlayerManager.pmscript.AddCoins(player, -prix);
        }
        player.howmanyCoinRepas += prix;
        player.collection.Add(card);
        PlayerManager.pmscript.AddVictoryPoints(player, card.pointDeVictoire);
        UIManager.uim.CreateCardNotification(player, card);
    }
    #endregion
}
