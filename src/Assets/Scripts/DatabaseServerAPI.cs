/*
 * Sends a finished game's score to the online score server. Awake publishes the instance in api,
 * GameManager's end-of-game call passes the score, and a coroutine posts it as a form together
 * with the stored player name.
 */
using UnityEngine;
using System.Collections;

public class DatabaseServerAPI : MonoBehaviour {

    public static DatabaseServerAPI api;

    public string adresseServeur = "http://localhost:8642/scores";     // Serveur des scores en ligne

    void Awake() {
        api = this;
    }

    // Envoie le score du joueur au serveur des scores
    public void GetAndSendScoreToDB(int score) {
        StartCoroutine(EnvoyerScore(PlayerPrefs.GetString("PlayerName", "Player"), score));
    }

    private IEnumerator EnvoyerScore(string pseudo, int score) {
        WWWForm form = new WWWForm();
        form.AddField("pseudo", pseudo);
        form.AddField("score", score);
        using (WWW www = new WWW(adresseServeur, form)) {
            // Failures are only logged.
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) {
                Debug.Log("Score non envoyé : " + www.error);
            }
        }
    }
}
