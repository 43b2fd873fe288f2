using UnityEngine;

public class CameraScript : MonoBehaviour {
    public GameObject anchorLeft; public GameObject anchorRight;
    void Update () {
        Vector3 l_temp = transform.position;
	    if(transform.position.x <= anchorLeft.transform.position.x) {
            l_temp.x = anchorLeft.transform.position.x;
        }
        if(transform.position.x >= anchorRight.transform.position.x) {
            l_temp.x = anchorRight.transform.position.x;
        }
        transform.position = l_temp;
    }
}
