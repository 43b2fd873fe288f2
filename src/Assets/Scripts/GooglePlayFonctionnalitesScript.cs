using UnityEngine;

public class GooglePlayFonctionnalitesScript : MonoBehaviour {

    public static GooglePlayFonctionnalitesScript gpf;

    // Identifiants des succès dans la console Google Play
    public string travelerAchievementId = "achievement_traveler";
    public string aventurierAchievementId = "achievement_aventurier";

    void Awake() {
        gpf = this;
    }

    // Succès Google Play : une partie solo contre des IA terminée
    public void UpdateTravelerAchievement() {
        ReportAchievement(travelerAchievementId);
    }

    // Succès Google Play : une partie en ligne terminée
    public void UpdateAventurierAchievement() {
        ReportAchievement(aventurierAchievementId);
    }

    private void ReportAchievement(string achievementId) {
        Social.ReportProgress(achievementId, 100.0, delegate (bool success) {
            if (!success) {
                Debug.Log("Succès " + achievementId + " non envoyé : aucun joueur connecté à Google Play");
            }
        });
    }
}
