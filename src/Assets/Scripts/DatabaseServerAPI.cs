using UnityEngine;

public class DatabaseServerAPI : MonoBehaviour {

    public static DatabaseServerAPI api;

    void Awake() {
        api = this;
    }

    // Envoie le score du joueur au serveur des scores
    public void GetAndSendScoreToDB(int score) {
        throw new System.NotImplementedException("issue 11");
    }
}
