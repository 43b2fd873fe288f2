/*
 * Tints this object's first material with the local player's colour, and turns off the spline
 * trail renderer once the navigation agent reaches its target. Start caches both components and
 * colours the object once. FixedUpdate checks for arrival on each physics step.
 */
using UnityEngine;

public class PointilletsScript : MonoBehaviour {

	public UnityEngine.NavMeshAgent agent;
	public Vector3 destination;
	private SplineTrailRenderer spline;
	private float dist;

	private PlayerClass pclass;

	public void Start () {
		agent = GetComponent<UnityEngine.NavMeshAgent>();
		spline = GetComponent<SplineTrailRenderer>();
		destination = agent.destination;

		SetPointillets();
	}

	void FixedUpdate () {
		if(spline.emit){
			// Measures the distance to the agent's current destination, not to the value cached in
			// Start. Within 0.1 units the renderer component is disabled.
			dist = Vector3.Distance(transform.position, agent.destination);
			if(dist < 0.1f){
				spline.enabled = false;
			}
		}
	}

	public void SetPointillets(){

		// When online with a current player, that player's colour is used. Otherwise the colour
		// comes from the player whose id matches the local network id.
		if(!GameManager.gm.offlineGame && UIManager.uim.currentPlayer){
			transform.GetComponent<MeshRenderer>().materials[0].color = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().couleur;
		}
		else{
			pclass = null;
			
			foreach(GameObject pl in PlayerManager.pmscript.players){
				if(pl.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork){
					pclass = pl.GetComponent<PlayerClass>();
				}
			}

			if(pclass)
				transform.GetComponent<MeshRenderer>().materials[0].color = pclass.couleur;
		}
	}
}
