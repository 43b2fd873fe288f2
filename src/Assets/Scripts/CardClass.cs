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
        player.piece -= card.cout;

        // La carte rejoint le premier ensemble sans sa famille : 1, 3, 5 ou 7 points selon sa place
        int index = 1;
        List<CardClass> ensemble = PlayerManager.pmscript.FindASouvenirSet(player, index);
        while (ensemble.Exists(c => c.echoppeFamille == card.echoppeFamille)) {
            index++;
            ensemble = PlayerManager.pmscript.FindASouvenirSet(player, index);
        }
        int points = 2 * ensemble.Count + 1;

        player.collection.Add(card);
        player.howmanySouvenirs++;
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

    // Effet d'une carte rencontre
    public void EffetRencontre(PlayerClass player, Rencontres rencontre) {
        throw new System.NotImplementedException("issue 6");
    }

    // Achat d'un repas au relais
    public void EffetRepasRelais(PlayerClass player, CardClass card) {
        throw new System.NotImplementedException("issue 6");
    }
}
