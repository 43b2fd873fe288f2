/*
 * Shows this object's Image during the tutorial until a click is recorded with SetIsCliked, and
 * ResetIsClicked lets Update show it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class IfIsTutorialShowItScript : MonoBehaviour {

    public bool isClicked;
    public Image myImage;

    void Start()
    {
        isClicked = false;

        myImage = GetComponent<Image>();

        // Par defaut, disable le an UI image
        myImage.enabled = false;

        // The image was just disabled, so only GameManager.gm.isTutorial decides here.
        if (!myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
    }

    void Update()
    {
        // Update only turns the image back on and never hides it.
        if (!isClicked && !myImage.enabled && GameManager.gm.isTutorial)
        {
            myImage.enabled = true;
        }
    }

    public void SetIsCliked()
    {
        isClicked = true;
    }

    public void ResetIsClicked()
    {
        isClicked = false;
    }
}
