/*
 * Launches a set of pooled item objects from this object's position, one per interval, each with a
 * random tilt and an impulse, and tags each with the player id it targets. A launch starts either
 * from the fired flag in Update, which falls back to id 0 when there is no current player, or from
 * ShootItems, which first moves the generator onto the current player's station building.
 * onRecolte stays true while any item in the array is still active.
 */
using UnityEngine;
using System.Collections;

public class ItemsGeneratorScript : MonoBehaviour {

    public GameObject[] items;
    public int howManyItemsToPop;
    public float timeBetweenItems;
    public Vector3 force;
    public Vector3 forceAtPositionRotation;
    public float angle;
    public float angleMin;
    public bool fired;
    public bool onRecolte;

    private Transform itemTransform;
    private Rigidbody rBody;

    void Update() {
       if(fired) {
            fired = false;
            onRecolte = true;

            if(UIManager.uim.currentPlayer)
                StartCoroutine(ShootItem(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id));
            else
                StartCoroutine(ShootItem(0));
        }

        // Rechecked every frame until no item in the array is active.
        if(onRecolte)
            onRecolte = CheckIfRecolte();
    }

    private IEnumerator ShootItem(int id) {

        // Only the first howManyItemsToPop entries are launched, so the count must not exceed
        // items.Length.
        for(int i = 0; i < howManyItemsToPop; i++) {
            items[i].SetActive(true);
            itemTransform = items[i].transform;
            itemTransform.position = this.transform.position;
            // Each axis gets an angle in ±(angle + angleMin) degrees; with angle 20 and angleMin
            // 10 that is -30 to 30.
            itemTransform.rotation = Quaternion.Euler(
                Random.Range(-1f, 1f) * (angle + angleMin),
                Random.Range(-1f, 1f) * (angle + angleMin),
                Random.Range(-1f, 1f) * (angle + angleMin)
                );

            rBody = itemTransform.GetComponent<Rigidbody>();
            rBody.useGravity = true;
            // Clearing velocity first keeps momentum from an earlier launch from adding to the new
            // impulse.
            rBody.velocity = Vector3.zero;
            rBody.AddRelativeForce(force, ForceMode.Impulse);
            // This second push is applied at an offset from the generator, so it also adds spin.
            rBody.AddForceAtPosition(force, this.transform.position + forceAtPositionRotation);
            items[i].GetComponent<ItemPrefabScript>().StillNotPicked();
            items[i].GetComponent<ItemPrefabScript>().playerIdTargeted = id;
            yield return new WaitForSeconds(timeBetweenItems);
        }
    }

    public void ShootItems(int howmany) {
        onRecolte = true;
        howManyItemsToPop = howmany;
        this.transform.position = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.transform.FindChild("Batiment").transform.position;
        StartCoroutine(ShootItem(UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id));
    }

    public bool CheckIfRecolte() {
        bool verif = false;
        for(int i = 0; i < items.Length; i++) {
            if(items[i].activeSelf)
                verif = true;
        }
        return verif;
    }
}
