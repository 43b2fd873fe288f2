/*
 * Hides the collection panel, then reopens it on the entry named from id.
 */
using UnityEngine;

public class PortraitClassementScript : MonoBehaviour {

	public int id;

	public void LaunchCollection(){
		UIManager.uim.collection_Panel.SetActive(false);
		UIManager.uim.SetCollectionPanel("Player"+id+"_Infos");
	}
}
