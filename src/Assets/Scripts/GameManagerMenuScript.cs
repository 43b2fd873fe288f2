using UnityEngine;

public class GameManagerMenuScript : MonoBehaviour {

    public static GameManagerMenuScript gm;

    void Awake() {
        gm = this;
    }

    // Nombre de parties (rooms) ouvertes sur le serveur Photon
    public int HowManyRoomsRunning() {
        return PhotonNetwork.GetRoomList().Length;
    }
}
