using UnityEngine;

public class InteractiveItemScript : MonoBehaviour {

    // Routes, ponts et places : même fondu que InteractiveChildrenItemScript,
    // et les couleurs peintes sous le voyageur par NewVertexColorScript
    public bool paintColor;
    public bool paintWhite;

    public float fadeColorSpeed;
    public float fadeWhiteSpeed;

    private MeshFilter meshFilter;
    private Mesh myMesh;
    public Color[] vertexcolors;    // Couleurs des vertices (écrites aussi par NewVertexColorScript)
    public int verticesLength;

    void Awake() {
        useGUILayout = false;
        meshFilter = GetComponent<MeshFilter>();
        if (meshFilter) {
            myMesh = meshFilter.mesh;
        } else {
            myMesh = null;
        }
        if (myMesh && myMesh.colors.Length > 0) {
            verticesLength = myMesh.vertices.Length;
            vertexcolors = myMesh.colors;
        }
    }

    void Update() {
        if (!myMesh || verticesLength == 0 || vertexcolors.Length != verticesLength) {
            return;
        }

        if (paintWhite == true && paintColor == false) {
            for (int i = 0; i < verticesLength; i++) {
                vertexcolors[i] = Color.Lerp(vertexcolors[i],
                    new Color(vertexcolors[i].r, vertexcolors[i].g,
                    vertexcolors[i].b, 1),
                    fadeWhiteSpeed * Time.deltaTime);
            }
        } else if (paintColor == true && paintWhite == false) {
            for (int i = 0; i < verticesLength; i++) {
                vertexcolors[i] = Color.Lerp(vertexcolors[i],
                    new Color(vertexcolors[i].r, vertexcolors[i].g,
                    vertexcolors[i].b, 0),
                    fadeColorSpeed * Time.deltaTime);
            }
        }

        // La route prend les couleurs peintes sous le voyageur
        myMesh.colors = vertexcolors;
    }
}
