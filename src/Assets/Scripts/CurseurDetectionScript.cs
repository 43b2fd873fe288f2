/*
 * Colours the child "Sprite" with a player's colour on Start. An online game uses the current
 * player's colour, and an offline game uses the player whose id matches yourPlayerIdOnNetwork.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurseurDetectionScript : MonoBehaviour {

    public GameObject haloPrefab;

    void Start() {
        SetCurseur();
    }

    public void SetCurseur() {
        if(UIManager.uim.currentPlayer && UIManager.uim.currentPlayer) {
            if(!GameManager.gm.offlineGame) {
                transform.FindChild("Sprite").GetComponent<SpriteRenderer>().color = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().couleur;
            }
            else {
                PlayerClass yourPlayer = null;
                // If several players have that id, the last one in the list wins.
                foreach(GameObject player in PlayerManager.pmscript.players) {
                    if(player.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork) {
                        yourPlayer = player.GetComponent<PlayerClass>();
                    }
                }
                transform.FindChild("Sprite").GetComponent<SpriteRenderer>().color = yourPlayer.couleur;
            }
        }
    }
}
