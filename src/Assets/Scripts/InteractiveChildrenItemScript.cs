/*
 * Fades the alpha of this object's vertex colors toward 1 or 0 each frame, keeping RGB, depending
 * on which single flag is set; ToSetColor clears both flags after a delay, stopping the fade.
 */
using UnityEngine;
using System.Collections;

public class InteractiveChildrenItemScript : MonoBehaviour {

    public bool paintColor;
    public bool paintWhite;

    public float fadeColorSpeed;
    public float fadeWhiteSpeed;

    private MeshFilter meshFilter;
    private Mesh myMesh;
    public Color[] vertexcolors;
    public int verticesLength;

    void Awake() {
        useGUILayout = false;
        meshFilter = GetComponent<MeshFilter>();
        if (meshFilter) {
            myMesh = meshFilter.mesh;
        } else {
            myMesh = null;
        }
        // Colors are cached only when the mesh has vertex colors; otherwise verticesLength stays 0
        // and Update does nothing.
        if (myMesh && myMesh.colors.Length > 0) {
            verticesLength = myMesh.vertices.Length;
            vertexcolors = myMesh.colors;
        }
    }


    void Update () {
        if (paintWhite == true && paintColor == false) {
            if (myMesh && verticesLength > 0 && vertexcolors.Length > 0) {
                for (int i = 0; i < verticesLength; i++) {
                    // Lerp closes a fraction of the remaining gap each frame: with fadeWhiteSpeed
                    // 2 and a 0.02 s frame, 4% of the distance to alpha 1.
                    vertexcolors[i] = Color.Lerp(vertexcolors[i],
                        new Color(vertexcolors[i].r, vertexcolors[i].g,
                        vertexcolors[i].b, 1),
                        fadeWhiteSpeed * Time.deltaTime);
                }
                // The whole array is written back, since edits to the cached array don't reach the
                // mesh otherwise.
                myMesh.colors = vertexcolors;
            }
        } else if (paintColor == true && paintWhite == false) {
            if (myMesh && verticesLength > 0 && vertexcolors.Length > 0) {
                for (int i = 0; i < verticesLength; i++) {
                    vertexcolors[i] = Color.Lerp(vertexcolors[i],
                        new Color(vertexcolors[i].r, vertexcolors[i].g,
                        vertexcolors[i].b, 0),
                        fadeColorSpeed * Time.deltaTime);
                }
                myMesh.colors = vertexcolors;
            }
        }
    }

    public IEnumerator ToSetColor(float time) {
        yield return new WaitForSeconds(time);
        paintWhite = false;
        paintColor = false;
    }
}
