/*
 * Once the game is launched, turns the journee object on only while this continent's mesh is seen
 * by a camera, to save rendering. The continent whose journeeid equals the player's current
 * journey is left as it is.
 */
using UnityEngine;

public class ContinentOptimizationScript : MonoBehaviour {
    public GameObject journee;
    public int journeeid;

    private MeshRenderer mesh;
    private bool isInitialized;

    private void Awake()
    {
        mesh = GetComponent<MeshRenderer>();
    }

    void Update () {
        Initialize();
        if(GameManager.gm.gameLaunched && journeeid != PlayerManager.pmscript.idJourney) {

            if(mesh && mesh.isVisible) {
                if(!journee.activeSelf) {
                    journee.SetActive(true);
                }
            }
            else {
                if(journee.activeSelf) {
                    journee.SetActive(false);
                }
            }

        }

    }

    /// <summary>
    /// Runs every frame but remaps only once, on the first frame isAidoToTokyo is true. It swaps 1
    /// with 4 and 2 with 3, so 2 becomes 3. isInitialized stops the next frame from swapping it
    /// back.
    /// </summary>
    public void Initialize() {
        if (GameManager.gm.isAidoToTokyo && !isInitialized) {
            isInitialized = true;
            if (journeeid == 1) {
                journeeid = 4;
            }
            else if (journeeid == 2) {
                journeeid = 3;
            }
            else if (journeeid == 3) {
                journeeid = 2;
            }
            else if (journeeid == 4) {
                journeeid = 1;
            }
        }
    }
}
