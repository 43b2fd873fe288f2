using UnityEngine;

public class ItemPrefabScript : MonoBehaviour {

    public int playerIdTargeted;    // Joueur qui va ramasser l'objet
    public bool isPicked;

    // L'objet vient d'être lancé : il attend qu'on le touche
    public void StillNotPicked() {
        isPicked = false;
    }

    // Touché par le joueur : la pièce est ramassée et disparaît
    public void PickIt() {
        if (isPicked) {
            return;
        }
        isPicked = true;
        GameManager.gm.audioManager.transform.FindChild("Sfx/CoinSound").GetComponent<AudioSource>().Play();
        gameObject.SetActive(false);
    }
}
