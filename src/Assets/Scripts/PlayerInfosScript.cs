/*
 * Handles one player's info panel button: it opens, closes or reopens the shared collection panel
 * for this object's name and finds the matching PlayerN object. Names follow the PlayerN_Infos
 * pattern, which the other methods rely on to reach player objects and their sibling info scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfosScript : MonoBehaviour {

    #region PlayerCollection

    public bool isSelected;
    public bool isOpen;
    public GameObject currentSelected;

    public void OpenCollection()
    {
            // Outside a cinematic the button toggles: if the panel is open, it closes it and
            // clears currentSelected on every PlayerN_Infos up to howManyPlayers. Otherwise it
            // opens the panel, unless this info belongs to a neutral player.
            if (!CameraNewControlsScript.ccs.isOnCinematic)
            {
                if (UIManager.uim.collection_Panel.activeSelf)
                {
                    ClosePanel();

                    for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++)
                    {
                        GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().currentSelected = null;
                    }
                }
                else
                {
                    bool isNeutre = false;
                    foreach (GameObject player in PlayerManager.pmscript.players)
                    {
                        // This object matches a player when its name is that player's name plus
                        // _Infos.
                        if (player.GetComponent<PlayerClass>().isNeutre && this.gameObject.name == player.name + "_Infos")
                        {
                            isNeutre = true;
                        }
                    }

                    if (!isNeutre)
                    {
                        OpenPanel(this.gameObject.name);
                    }
                }
            }
            else
            {
                // During a cinematic the panel is always reopened for this player, closed first if
                // it was showing.
                if (UIManager.uim.collection_Panel.activeSelf)
                {
                    ClosePanel();
                    OpenPanel(this.gameObject.name);
                }
                else
                {
                    OpenPanel(this.gameObject.name);
                }
            }
    }
    

    public void OpenCollectionDirectly()
    {
        OpenPanel(this.gameObject.name);
    }

    //Public pour ouvrir la collection
    public void OpenPanel(string nom)
    {
        // The panel is deactivated before SetCollectionPanel fills it.
        UIManager.uim.collection_Panel.SetActive(false);

        UIManager.uim.SetCollectionPanel(nom);
    }

    public void ClosePanel()
    {
        UIManager.uim.CloseCollectionPanel();
    }

    public void ZoomOnPlayer(string nom)
    {
        GameObject player = null;
        switch (nom)
        {
            case "Player1_Infos":
                player = GameObject.Find("Player1");
                break;
            case "Player2_Infos":
                player = GameObject.Find("Player2");
                break;
            case "Player3_Infos":
                player = GameObject.Find("Player3");
                break;
            case "Player4_Infos":
                player = GameObject.Find("Player4");
                break;
            case "Player5_Infos":
                player = GameObject.Find("Player5");
                break;
            default:
                break;
        }

        // Only Player1_Infos to Player5_Infos map to a player. Any other name leaves player null,
        // and this line throws.
        CameraNewControlsScript.ccs.MoveCameraToStation(player.GetComponent<PlayerClass>().stationActuelle);
    }

    public GameObject WhichStation(string nom)
    {
        GameObject player = null;
        switch (nom)
        {
            case "Player1_Infos":
                player = GameObject.Find("Player1");
                break;
            case "Player2_Infos":
                player = GameObject.Find("Player2");
                break;
            case "Player3_Infos":
                player = GameObject.Find("Player3");
                break;
            case "Player4_Infos":
                player = GameObject.Find("Player4");
                break;
            case "Player5_Infos":
                player = GameObject.Find("Player5");
                break;
            default:
                break;
        }

        // Returns the player's stationActuelle, with the same name rule and the same throw on
        // unknown names as ZoomOnPlayer.
        return player.GetComponent<PlayerClass>().stationActuelle;
    }


    public void UnselectOther()
    {
        for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++)
        {
            // Clears isSelected on every info panel up to howManyPlayers, this one included; each
            // PlayerN_Infos must exist.
            GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().isSelected = false;
        }
    }

    #endregion
}
