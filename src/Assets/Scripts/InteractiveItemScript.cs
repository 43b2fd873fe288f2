using UnityEngine;

public class InteractiveItemScript : MonoBehaviour {

    public Color[] vertexcolors;    // Couleurs des vertices de la route (peintes par NewVertexColorScript)
}
