using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class CheckRoomsAvailableScript : MonoBehaviour {
    
    public Text roomAvailableText; // Texte pour les rooms disponibles
    /// <summary>
    /// Starts false, so the first Update after Start runs another check right away.
    /// </summary>
    private bool isCheck; // Check les rooms disponibles, booléen

	void Start () 
    {
        // Set le text au demarage
        roomAvailableText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Menu.Loading");

        // vérifie les rooms
        CheckRooms();
	}
	
	/// <summary>
	/// Runs at most one check every 3 seconds: the flag blocks new checks until the coroutine or
	/// SetIsCheck clears it.
	/// </summary>
	void Update () 
    {
        // Check les rooms 
        if (!isCheck)
        {
            //(re)lance la vérification
            isCheck = true;

            // vérifie les rooms
            CheckRooms();

            // Attends X secondes
            StartCoroutine(SetisCheck(3f));
        }

	}
	
    /// <summary>
    /// Vérifie le nb de room
    /// </summary>
    public void CheckRooms()
    {
        // vérifie si on est bien a jour côté photon
        if (PhotonNetwork.connected)
        {
            // Si on a plus d'une room disponible
            if(GameManagerMenuScript.gm.HowManyRoomsRunning() > 1)
                roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomsAvailable");
            else
                roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomAvailable");
        }
        else // sinon refait la connection
        {
            // Skips a new connection attempt while one is in progress, so polling every 3 seconds
            // doesn't start overlapping connects.
            if (!PhotonNetwork.connecting)
            {
                PhotonNetwork.ConnectUsingSettings("v0.1");
            }
        }
    }

    /// <summary>
    /// Timer la verification des rooms valaibles
    /// </summary>
    /// <param name="time"></param>
    public IEnumerator SetisCheck(float time)
    {
        // Attends X secondes
        yield return new WaitForSeconds(time);

        // lance la verification
        isCheck = false;
    }

    /// <summary>
    /// Change le bool pour verifier les rooms disponibles
    /// </summary>
    public void SetIsCheck()
    {
        // The next Update checks at once, and any pending SetisCheck coroutine still clears the
        // flag when it ends.
        isCheck = false;
    }
}
