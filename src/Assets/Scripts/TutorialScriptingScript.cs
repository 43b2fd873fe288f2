/*
 * Tutorial helpers that look up a station or a player by id in the shared board and player lists
 * and move or zoom the camera toward them. Other scripts reach this object through the static
 * reference set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.UI;

public class TutorialScriptingScript : MonoBehaviour {

    /// <summary>
    /// Points to the most recently awakened instance and is unset before any Awake runs.
    /// </summary>
    public static TutorialScriptingScript tuto;
    
    void Awake()
    {
        tuto = this;
    }

    /// <summary>
    /// Permets de bouger la camera en fonction de l'id de la station
    /// </summary>
    /// <param name="id"></param>
	public void MoveCameraToStationByID(int id)
    {
        GameObject station = GetStationByID(id);

        // A GameObject converts to false when null or destroyed, so an unknown id leaves the
        // camera where it is.
        if (station)
        {
            // Active la camera
            CameraNewControlsScript.ccs.MoveCameraToStation(station);
        }
    }

    /// <summary>
    /// Permets de bouger la camera en fonction de l'id du personnage
    /// </summary>
    /// <param name="id"></param>
    public void MoveCameraToPlayerByID(int id)
    {
        GameObject player = GetPlayerByID(id);
        // The camera path position is the player's current station id divided by 55, so station 11
        // gives 0.2.
        Vector3 playerPosition = player.transform.position;

        // deplace la camera
        CameraNewControlsScript.ccs.pathPosition = player.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().id/55f;
        // Moves the camera character to the player's x and z and keeps its own height.
        CameraNewControlsScript.ccs.character.position = new Vector3(playerPosition.x, CameraNewControlsScript.ccs.character.position.y , playerPosition.z);
    }

    /// <summary>
    /// Permets de zoomer
    /// </summary>
    public void ZoomCamera()
    {
        // Zoom la camera
        iTween.ValueTo(gameObject, iTween.Hash("from", gameObject.transform.localPosition, "to", new Vector3(gameObject.transform.localPosition.x, -6.21f, 0), "time", 1f, "easetype", "easeInOutQuad", "onupdate", "ZoomAutoOnUpdateCallBack"));
    }

    /// <summary>
    /// Searches PlateauManager.pm.stations for the first station whose StationClass id matches and
    /// returns null if none does.
    /// </summary>
    public GameObject GetStationByID(int id)
    {
        GameObject gobject = null;

        List<GameObject> stations = PlateauManager.pm.stations;
        int stationscount = stations.Count;
        
        for (int i = 0; i < stationscount; i++)
        {
            GameObject station = stations[i];

            if (id == station.GetComponent<StationClass>().id)
            {
                gobject = station;
                // Setting i to the count ends the loop at the first match, so a later station with
                // the same id is ignored.
                i = stationscount;
            }
        }
        return gobject;
    }

    /// <summary>
    /// Same first-match search over PlayerManager.pmscript.players by PlayerClass id, returning
    /// null when nothing matches.
    /// </summary>
    public GameObject GetPlayerByID(int id)
    {
        GameObject gobject = null;

        List<GameObject> players = PlayerManager.pmscript.players;
        int playercount = players.Count;

        for (int i = 0; i < playercount; i++)
        {
            GameObject player = players[i];

            if (id == player.GetComponent<PlayerClass>().id)
            {
                gobject = player;
                i = playercount;
            }
        }
        return gobject;
    }

    /// <summary>
    /// animate camera
    /// </summary>
    /// <param name="newValue"></param>
    private void ZoomAutoOnUpdateCallBack(Vector3 newValue)
    {
        // iTween calls this on each update of the ZoomCamera tween, moving this object over one
        // second toward y -6.21 and z 0.
        gameObject.transform.localPosition = newValue;
    }


}
