/*
 * Toggles a collection card between its slot and a view enlarged three times under
 * "Card_Zoom_Center". Only one card stays zoomed, because zooming first sends back every card
 * already under the center. Each card's saved myPosition and oldParent are also read by other
 * cards in CheckCardZoomCenter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardCollectionScript : MonoBehaviour {
    public Vector3 myPosition;
    public Transform oldParent;
    [HideInInspector]
    public bool isZoomed;

    void Awake() {
        myPosition =  gameObject.GetComponent<RectTransform>().rect.position - gameObject.GetComponent<RectTransform>().anchoredPosition;
        oldParent = gameObject.transform.parent;
        isZoomed = false;
    }

    public void SelectCollectionCard() {
        if(!isZoomed) {
            // Runs before this card is reparented, so the loop only sees the cards that were
            // zoomed before.
            CheckCardZoomCenter();
            isZoomed = true;
            // The world position is saved just before reparenting. It is the return target for
            // both zoom-out paths.
            myPosition = gameObject.transform.position;
            transform.SetParent(GameObject.Find("Card_Zoom_Center").transform);
            

            // Appel aux fonctions
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(3, 3, 3), "time", 0.5f));
            iTween.MoveTo(gameObject, iTween.Hash("position", GameObject.Find("Card_Zoom_Center").transform.position, "time", 0.5f));

        }
        else {
            isZoomed = false;

            transform.SetParent(oldParent);

            // Appel aux fonctions            
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f));
            iTween.MoveTo(gameObject, iTween.Hash("position", myPosition, "time", 0.5f));
        }
    }

    /// <summary>
    /// Every child of the center must carry a CardCollectionScript. Each one is reset, moved back
    /// to its own oldParent and animated to its saved position and scale 1.
    /// </summary>
    public void CheckCardZoomCenter() {
        foreach(Transform card in GameObject.Find("Card_Zoom_Center").transform) {
            card.gameObject.GetComponent<CardCollectionScript>().isZoomed = false;
            card.SetParent(card.gameObject.GetComponent<CardCollectionScript>().oldParent);
            iTween.ScaleTo(card.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f));
            iTween.MoveTo(card.gameObject, iTween.Hash("position", card.gameObject.GetComponent<CardCollectionScript>().myPosition, "time", 0.5f));           
        }
    }
}
