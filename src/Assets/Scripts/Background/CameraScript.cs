/*
 * Clamps the camera's x between the x of the left and right anchor objects. If the anchors cross,
 * the right anchor wins because it is checked last.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    public GameObject anchorLeft; public GameObject anchorRight;
    void Update () {
        Vector3 position = transform.position;
	    if(transform.position.x <= anchorLeft.transform.position.x) {
            position.x = anchorLeft.transform.position.x;
        }
        if(transform.position.x >= anchorRight.transform.position.x) {
            position.x = anchorRight.transform.position.x;
        }
        transform.position = position;
    }
}
