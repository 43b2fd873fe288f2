using UnityEngine;

// Routes, ponts et places : le même fondu que InteractiveChildrenItemScript,
// et les couleurs peintes sous le voyageur par NewVertexColorScript
public class InteractiveItemScript : InteractiveChildrenItemScript {

    void LateUpdate() {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter && verticesLength > 0 && vertexcolors.Length == verticesLength) {
            meshFilter.mesh.colors = vertexcolors;
        }
    }
}
