using UnityEngine;

public class ItemPrefabScript : MonoBehaviour {

    public int playerIdTargeted;    // Joueur qui va ramasser l'objet

    public void StillNotPicked() {
        throw new System.NotImplementedException("issue 13");
    }

    public void PickIt() {
        throw new System.NotImplementedException("issue 13");
    }
}
