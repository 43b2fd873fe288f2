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
        throw new System.NotImplementedException("issues 5, 6, 8, 9");
    }
}
