/*
 * Spawns the puff prefab at the child "ad_ferme" with the prefab's own rotation.
 */
using UnityEngine;

public class DecorationScript : MonoBehaviour {
    public GameObject puff;
    public void PopPuff() {
        Instantiate(puff, transform.FindChild("ad_ferme").transform.position, puff.transform.rotation);
    }
}
