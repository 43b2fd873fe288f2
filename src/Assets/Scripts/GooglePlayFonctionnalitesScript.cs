using UnityEngine;

public class GooglePlayFonctionnalitesScript : MonoBehaviour {

    public static GooglePlayFonctionnalitesScript gpf;

    void Awake() {
        gpf = this;
    }

    // Succès Google Play : une partie solo contre des IA terminée
    public void UpdateTravelerAchievement() {
        throw new System.NotImplementedException("issue 9");
    }

    // Succès Google Play : une partie en ligne terminée
    public void UpdateAventurierAchievement() {
        throw new System.NotImplementedException("issue 9");
    }
}
