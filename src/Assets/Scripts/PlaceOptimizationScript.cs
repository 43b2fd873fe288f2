using UnityEngine;

public class PlaceOptimizationScript : MonoBehaviour {

    // Optimisation : on met plus le script sur le prefab, mais dans la scene.
    // Quand la carte est a faux, il ne check pas le isVisible ( qui est couteux )

    private InteractiveItemScript itemscript;
    private MeshRenderer mesh;

    void Awake() {
        itemscript = GetComponent<InteractiveItemScript>();
        // Starts disabled until the mesh is visible.
        itemscript.enabled = false;
        mesh = GetComponent<MeshRenderer>();
    }

    void FixedUpdate() {
        // Nothing is toggled until the game is launched.
        if(GameManager.gm.gameLaunched && itemscript) {
            if(mesh && mesh.isVisible && !CameraNewControlsScript.ccs.isBetweenJourney) {
                itemscript.enabled = true;
            } else {
                // Disabled as soon as the mesh is hidden or a journey is in progress, even
                // mid-fade.
                itemscript.enabled = false;
            }
        }
    }
}
