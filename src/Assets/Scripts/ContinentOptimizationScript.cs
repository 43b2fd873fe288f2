using UnityEngine;

public class ContinentOptimizationScript : MonoBehaviour {
    public GameObject journee;
    public int journeeid;

    private MeshRenderer mesh;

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

    public void Initialize() {
        if (GameManager.gm.isAidoToTokyo) {
            if (journeeid == 1) {
                journeeid = 4;
            }
            if (journeeid == 2) {
                journeeid = 3;
            }
            if (journeeid == 3) {
                journeeid = 2;
            }
            if (journeeid == 4) {
                journeeid = 1;
            }
        }
    }
}
