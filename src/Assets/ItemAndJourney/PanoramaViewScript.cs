/*
 * Shows one of three painted panoramas (Riziere, Montagne, Mer) in the panorama camera and fills
 * the shared reward panel on the panorama canvas with the progress score and the matching medal
 * sprite. Every launch first deactivates all three panoramas, then activates the requested one,
 * places the camera at its start point and hands the name to CameraPanoramaScript. The paint mask
 * animator receives the part as "indicePanorama", and the score reads part over that panorama's
 * total: 3, 4 or 5. Separate coroutines spawn baluchon objects and move them to the origin, and a
 * lookup finds the current player's card for a panorama accomplishment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanoramaViewScript : MonoBehaviour {

    [Header("Panoramas")]
    public GameObject cameraPanoramaView;
    public GameObject baluchon;
    public GameObject panoramaRiziere, panoramaMontagne, panoramaMer;
    public Transform startPosRiziere, startPosMontagne, startPosMer;
    public Transform stopPosMontagne, stopPosMer;
    public Sprite med_riziere, med_montagne, med_mer;

    static Dictionary<string, int> rewardStep1;
    static Dictionary<string, int> rewardStep2;
    static Dictionary<string, int> rewardStep3;
    static Dictionary<string, int> rewardStep4;
    static Dictionary<string, int> rewardStep5;

    void Awake() {
        Init();
    }

    /// <summary>
    /// Runs the reveal as a coroutine; all of PaintPanoramaPart's UI work happens before its first
    /// yield, so it takes effect during this call.
    /// </summary>
    public void LaunchAnimation(string name, int part) {
        // Resets first so a panorama left active by an earlier launch is hidden before the new one
        // is shown.
        Init();

        ShowPanorama(name);

        StartCoroutine(PaintPanoramaPart(name, part));
    }

    /// <summary>
    /// Same display as LaunchAnimation, done synchronously, plus the completed panel when part
    /// reaches the panorama's total (3, 4 or 5); an unmatched name leaves the reward panel
    /// untouched.
    /// </summary>
    public void LaunchAnimationWithoutRewards(string name, int part) {
        Init();

        ShowPanorama(name);

        // The reward panel is shared by all three panoramas, so each case overwrites its text and
        // sprite.
        Transform recompencePanel = CameraNewControlsScript.ccs.canvasCameraPanoramas[0].transform.FindChild("Recompense_Panel");


        switch(name) {
            case "Riziere":
                panoramaRiziere.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", part);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text = part.ToString() + "/3";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_riziere;

                // Below the total, the completed panel is left in whatever state it already had.
                if(part == 3) {
                    // Affiche le complet panel si c'est la fin des trois panoramas
                    recompencePanel.FindChild("Completed_Panel/Riziere_Image").gameObject.SetActive(true);
                    // The other two images are switched off because the shared completed panel may
                    // still show another panorama's image.
                    recompencePanel.FindChild("Completed_Panel/Montagne_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel/Mer_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel").gameObject.SetActive(true);
                }
                break;

            case "Montagne":
                panoramaMontagne.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", part);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text =
                    part.ToString() + "/4";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_montagne;

                if(part == 4) {
                    // Affiche le complet panel si c'est la fin des trois panoramas
                    recompencePanel.FindChild("Completed_Panel/Riziere_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel/Montagne_Image").gameObject.SetActive(true);
                    recompencePanel.FindChild("Completed_Panel/Mer_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel").gameObject.SetActive(true);
                }
                break;

            case "Mer":
                panoramaMer.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", part);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text =
                    part.ToString() + "/5";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_mer;

                if(part == 5) {
                    // Affiche le complet panel si c'est la fin des trois panoramas
                    recompencePanel.FindChild("Completed_Panel/Riziere_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel/Montagne_Image").gameObject.SetActive(false);
                    recompencePanel.FindChild("Completed_Panel/Mer_Image").gameObject.SetActive(true);
                    recompencePanel.FindChild("Completed_Panel").gameObject.SetActive(true);
                }
                break;
        }

    }

    /// <summary>
    /// Names other than the three cases activate nothing and leave the camera in place, yet the
    /// name is still passed to the camera script.
    /// </summary>
    private void ShowPanorama(string name) {
        switch(name) {
            case "Riziere":
                panoramaRiziere.SetActive(true);
                cameraPanoramaView.transform.position = startPosRiziere.transform.position;
                break;
            case "Montagne":
                panoramaMontagne.SetActive(true);
                cameraPanoramaView.transform.position = startPosMontagne.transform.position;
                break;
            case "Mer":
                panoramaMer.SetActive(true);
                cameraPanoramaView.transform.position = startPosMer.transform.position;
                break;
        }
        cameraPanoramaView.GetComponent<CameraPanoramaScript>().panoramaShowed = name;
        cameraPanoramaView.GetComponent<CameraPanoramaScript>().SetCameraLimit();
    }

    /// <summary>
    /// Deactivates all three panoramas; Init runs it on Awake and before every launch.
    /// </summary>
    private void CleanPanoramas() {
        panoramaRiziere.SetActive(false);
        panoramaMontagne.SetActive(false);
        panoramaMer.SetActive(false);
    }

    private void CleanRecompense() {
    }

    /// <summary>
    /// Updates the same mask and panel as the no-reward launch but never shows the completed panel;
    /// everything runs before the yield, so the half-second wait only delays the coroutine's end.
    /// </summary>
    private IEnumerator PaintPanoramaPart(string name, int indice) {

        Transform recompencePanel = CameraNewControlsScript.ccs.canvasCameraPanoramas[0].transform.FindChild("Recompense_Panel");

        switch(name) {

            case "Riziere":

                panoramaRiziere.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", indice);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text = indice.ToString() + "/3";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_riziere;

                break;

            case "Montagne":

                panoramaMontagne.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", indice);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text =
                    indice.ToString() + "/4";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_montagne;

                break;

            case "Mer":

                panoramaMer.transform.FindChild("Panorama/ParentMask/PaintMask").GetComponent<Animator>().SetInteger("indicePanorama", indice);
                recompencePanel.gameObject.SetActive(true);
                recompencePanel.FindChild("Image/Image/ScorePanorama_Text").GetComponent<UnityEngine.UI.Text>().text = 
                    indice.ToString() + "/5";
                recompencePanel.FindChild("Image/Image").GetComponent<UnityEngine.UI.Image>().sprite = med_mer;

                break;
        }

        yield return new WaitForSeconds(.5f);
    }

    private void Init() {
        CleanPanoramas();
        CleanRecompense();
    }

    /// <summary>
    /// Spawns nb baluchon copies one second apart, e.g. nb 3 spawns at 0, 1 and 2 seconds, each
    /// handed to its own MoveBaluchon coroutine.
    /// </summary>
    private IEnumerator ShowPoints(int nb) {
        for(int i = 0; i < nb; i++) {
            Camera cam = CameraNewControlsScript.ccs.cameraPanoramas.GetComponent<Camera>();
            // The spawn point is the panorama camera's screen point (0, 0) at depth 0, turned 320
            // degrees about Y.
            GameObject balu = (GameObject)Instantiate(baluchon, cam.ScreenToWorldPoint(new Vector3(0, 0, 0)), Quaternion.Euler(0, 320, 0));
            // Only z is overwritten, keeping the projected x and y.
            balu.transform.position = new Vector3(balu.transform.position.x, balu.transform.position.y, -0.23f);
            balu.GetComponent<Animator>().SetBool("isShow", true);
            StartCoroutine(MoveBaluchon(balu));
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Waits five seconds, then has iTween move the object to the world origin over one second.
    /// </summary>
    private IEnumerator MoveBaluchon(GameObject balu) {
        Camera cam = CameraNewControlsScript.ccs.cameraPanoramas.GetComponent<Camera>();
        yield return new WaitForSeconds(5f);
        Vector3 target = Vector3.zero;
        iTween.MoveTo(balu, iTween.Hash(
            "position", target,
            "time", 1f)
            );
    }

    private void ShowAchievement(string name) {
        CardClass c = FirstToCompletePanorama(name);
        if(c) {
            switch(name) {
                case "Mer":

                    break;
                case "Montagne":

                    break;
                case "Riziere":

                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first card in the current player's collection whose accomplishment matches the
    /// panorama, or null when none matches, the name is unknown or the current player has no
    /// PlayerClass.
    /// </summary>
    private CardClass FirstToCompletePanorama(string name) {
        PlayerClass p = UIManager.uim.currentPlayer.GetComponent<PlayerClass>();
        if(p) {
            switch(name) {
                case "Mer":
                    foreach(CardClass c in p.collection)
                        if(c.accomplissement == CardClass.Accomplissements.PanoramaMer)
                            return c;
                    break;
                case "Montagne":
                    foreach(CardClass c in p.collection)
                        if(c.accomplissement == CardClass.Accomplissements.PanoramaMontagne)
                            return c;
                    break;
                case "Riziere":
                    foreach(CardClass c in p.collection)
                        if(c.accomplissement == CardClass.Accomplissements.PanoramaRiziere)
                            return c;
                    break;
            }
        }
        return null;
    }

}
