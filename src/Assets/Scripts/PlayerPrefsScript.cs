using UnityEngine;

public class PlayerPrefsScript : MonoBehaviour {

    public static PlayerPrefsScript pps;

    void Awake() {
        pps = this;
    }

    // Enregistre l'avatar choisi pour le compte du joueur
    public void Set_AccountAvatar(int id) {
        PlayerPrefs.SetInt("AccountAvatar", id);
        PlayerPrefs.Save();
    }
}
