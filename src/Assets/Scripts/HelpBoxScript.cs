using UnityEngine;

public class HelpBoxScript : MonoBehaviour {

    // Montre ou cache la bulle d'aide de la station
    public void ShowPopUp() {
        Animator anim = GetComponent<Animator>();
        anim.SetBool("isShow", !anim.GetBool("isShow"));
    }
}
