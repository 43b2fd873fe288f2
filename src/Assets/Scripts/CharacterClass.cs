using UnityEngine;

public class CharacterClass : MonoBehaviour {

    public enum CharacterName {
        Hiroshige,
        Chuubei,
        Kinko,
        Yoshiyasu,
        Satsuki,
        Mitsukuni,
        Sasayakko,
        Hirotada,
        Umegae,
        ZenEmon,
        Neutre
    };

    public CharacterName nom;
    public int pieces;                      // Pièces de départ
    public string pouvoirDescription;       // Clé de traduction du pouvoir
    public Sprite image;
    public Sprite portrait;
    public Sprite pouvoirIcon;
    public GameObject prefab;               // Mesh du voyageur

    // Lance le pouvoir du voyageur pour ce joueur
    public void PouvoirCallMethod(PlayerClass player) {
        switch (nom) {
            case CharacterName.Hiroshige:
                PouvoirHiroshige(player);
                break;
            case CharacterName.Chuubei:
                PouvoirChuubei(player);
                break;
            case CharacterName.Yoshiyasu:
                PouvoirYoshiyasu(player);
                break;
            case CharacterName.Satsuki:
                PouvoirSatsuki(player);
                break;
            case CharacterName.Mitsukuni:
                PouvoirMitsukuni(player);
                break;
            case CharacterName.Hirotada:
                PouvoirHirotada(player);
                break;
            case CharacterName.Umegae:
                PouvoirUmegae(player);
                break;
        }
    }

    // Une partie de panorama à chacun des 3 relais du milieu
    private void PouvoirHiroshige(PlayerClass player) {
        throw new System.NotImplementedException("issue 6");
    }

    // Une rencontre à chacun des 3 relais du milieu
    private void PouvoirChuubei(PlayerClass player) {
        throw new System.NotImplementedException("issue 6");
    }

    // Pioche 2 rencontres, en garde 1
    private void PouvoirYoshiyasu(PlayerClass player) {
        throw new System.NotImplementedException("issue 6");
    }

    // Un repas offert à chaque relais
    private void PouvoirSatsuki(PlayerClass player) {
        throw new System.NotImplementedException("issue 6");
    }

    // 1 point de plus par carte accomplissement (chaque carte n'est comptée qu'une fois)
    private void PouvoirMitsukuni(PlayerClass player) {
        int accomplissements = PlayerManager.pmscript.HowManyAccomplissements(player);
        int nouveaux = accomplissements - player.accomplissementsComptes;
        player.accomplissementsComptes = accomplissements;
        if (nouveaux > 0) {
            PlayerManager.pmscript.AddBonusPoints(player, nouveaux);
        }
    }

    // 1 pièce de la réserve offerte au temple
    private void PouvoirHirotada(PlayerClass player) {
        player.offrandeTemple++;
        PlayerManager.pmscript.AddVictoryPoints(player, 1);
        UIManager.uim.CreateTempleNotification(player, 1);
    }

    // 1 point et 1 pièce avant chaque rencontre
    private void PouvoirUmegae(PlayerClass player) {
        throw new System.NotImplementedException("issue 6");
    }
}
