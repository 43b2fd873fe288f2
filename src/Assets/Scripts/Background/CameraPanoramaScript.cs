/*
 * Keeps the camera's x inside the range of whichever panorama is shown. SetCameraLimit copies the
 * x of that panorama's start and stop markers into two fields, and Update clamps the camera to
 * them every frame. Until SetCameraLimit runs, both limits are 0, so the camera is held at x = 0.
 */
using UnityEngine;

public class CameraPanoramaScript : MonoBehaviour {
    public string panoramaShowed;
    public Transform startPosRiziere;public Transform startPosMontagne;public Transform startPosMer;
    public Transform stopPosRiziere;public Transform stopPosMontagne;public Transform stopPosMer;
    private Vector3 localPos;
    private float posStartX;private float posStopX;
        
	void Update () {
        localPos = transform.position;
		// Expects posStopX <= posStartX. With start 10 and stop -5, an x of 12 becomes 10, an x of
		// -8 becomes -5, and an x of 3 is left as it is.
		if(localPos.x >= posStopX && localPos.x <= posStartX) {
        }
        else if(localPos.x > posStartX) {
            localPos = new Vector3(posStartX, localPos.y, localPos.z);
        }else if(localPos.x < posStopX) {
            localPos = new Vector3(posStopX, localPos.y, localPos.z);
        }

        transform.position = localPos;
	}

    /// <summary>
    /// Call this after setting panoramaShowed. Any other value leaves the previous limits
    /// unchanged.
    /// </summary>
    public void SetCameraLimit() {
        if(panoramaShowed == "Riziere") {
            posStartX = startPosRiziere.position.x;
            posStopX = stopPosRiziere.position.x;
        }else if(panoramaShowed == "Montagne") {
            posStartX = startPosMontagne.position.x;
            posStopX = stopPosMontagne.position.x;
        }else if(panoramaShowed == "Mer") {
            posStartX = startPosMer.position.x;
            posStopX = stopPosMer.position.x;
        }
    }
}
