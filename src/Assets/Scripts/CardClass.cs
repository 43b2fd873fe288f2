using UnityEngine;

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

    // Achat d'un souvenir à l'échoppe
    public void AcheterSouvenir(PlayerClass player, CardClass card) {
        throw new System.NotImplementedException("issue 5");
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
