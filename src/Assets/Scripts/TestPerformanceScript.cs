/*
 * While their flags are set, spins a focus point at 10 degrees per second and every child of each
 * listed group at 50 degrees per second, around their up axis. RotateAll and RotateCamera each
 * flip one flag.
 */
using UnityEngine;

public class TestPerformanceScript : MonoBehaviour {

	public GameObject perso;
	public GameObject[] groups;

	public bool isRotating = false;
	public bool isRotatingCamera = false;
	
	public GameObject focuspoint;

	void Update () {
		if(isRotatingCamera){
			focuspoint.transform.Rotate(Vector3.up * Time.deltaTime * 10);
		}
		if(isRotating){

			foreach(GameObject groupe in groups){
				foreach(Transform _perso in groupe.transform){

					_perso.transform.Rotate(new Vector3(0,1,0) * Time.deltaTime * 50);
				}
			}
		}
	}

	public void RotateAll(){
		if(isRotating)
			isRotating = false;
		else
			isRotating = true;
	}

	public void RotateCamera(){
		if(isRotatingCamera)
			isRotatingCamera = false;
		else
			isRotatingCamera = true;
	}
}
