using UnityEngine;

public class PlaceChildrenOptimizationScript : MonoBehaviour {

    // Optimisation : on met plus le script sur le prefab, mais dans la scene.
    // Quand la carte est a faux, il ne check pas le isVisible ( qui est couteux )

    private InteractiveChildrenItemScript itemscript;
    private MeshRenderer mesh;

    void Awake() {
        itemscript = GetComponent<InteractiveChildrenItemScript>();
        // Starts disabled and is enabled only while visible.
        itemscript.enabled = false;
        mesh = GetComponent<MeshRenderer>();
    }

    void FixedUpdate() {
        if(GameManager.gm.gameLaunched && itemscript) {
            if(mesh && mesh.isVisible && !CameraNewControlsScript.ccs.isBetweenJourney) {
                itemscript.enabled = true;
            } else if(!itemscript.paintColor && !itemscript.paintWhite) {
                itemscript.enabled = false;
            }
        }
    }
}
