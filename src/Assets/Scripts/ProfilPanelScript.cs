using UnityEngine;
using UnityEngine.UI;

public class ProfilPanelScript : MonoBehaviour {

    public Text playerName; //Le pseudo du joueur enregistre
	
    void Start()
    {
        //Met a  jour les infos du profil
        InitInfosProfil();
    }

    /// <summary>
    ///  Init les infos profil
    /// </summary>
    public void InitInfosProfil()
    {
        //Si le joueur a deja enregistre un pseudo on le met a jour
        if (PlayerPrefs.HasKey("PlayerName"))
        {
            playerName.text = PlayerPrefs.GetString("PlayerName");
        }
        else //Sinon on met le pseudo par default
        {
            // Default shown when no name is saved; it is not written to PlayerPrefs.
            playerName.text = "Player";
        }
    }

}
