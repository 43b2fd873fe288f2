using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While a human-controlled player moves, it casts a ray down and fades toward alpha 0 the road
/// vertices within radius of the hit point.
/// </summary>
public class NewVertexColorScript : MonoBehaviour {

    public List<GameObject> items = new List<GameObject>();
    public float raycastLength;             // Longueur du raycast pour checher la map
    public float radius;                    // Rayon de distance pour changer la couleur
    public float speedFade;                 // Vitesse du changement des couleurs

    private PlayerClass pclass;
    private Ray ray;                        // Création du raycast
    private RaycastHit hit;

    private MeshCollider meshCollider;      // Zone à effecter
    private Mesh mesh;
    private Vector3[] vertices;             // Points touchés par le raycast
    private Color[] colors;
    private float dist;

    private Transform hitTransform;

    // Use this for initialization
    void Awake() {
        pclass = GetComponent<PlayerClass>();
        // The direction is fixed once. Only the origin follows the player each frame.
        ray.direction = Vector3.down;
    }

    // Update is called once per frame
    void Update() {
        // AI players and stationary players never paint.
        if(pclass &&!pclass.isIA && pclass.isMoving) {

            ray.origin = this.transform.position;

            if(Physics.Raycast(ray, out hit, raycastLength)) {
                // Cleared on every hit, so the list holds at most the road currently under the
                // player.
                items.Clear();
                items.TrimExcess();
                
                // The road is recognised only by the exact object name "Route".
                if(hit.transform.gameObject.name == "Route") { // Le rayo touche une route

                    if(!items.Contains(hit.collider.gameObject))
                        items.Add(hit.collider.gameObject); // Add l'item uniquement si il n'existe pas déjà

                    meshCollider = hit.collider as MeshCollider;
                    if(meshCollider == null)
                        return;

                    mesh = meshCollider.GetComponent<MeshFilter>().mesh;
                    if(mesh == null)
                        return;

                    vertices = mesh.vertices;
                    colors = mesh.colors;

                    if(vertices.Length > 0 && colors.Length > 0) {
                        for(int i = 0; i < vertices.Length; i++) {
                            hitTransform = hit.collider.transform;
                            // Vertices are moved into world space so they can be compared with the
                            // world-space hit point.
                            dist = Mathf.Abs(Vector3.Distance(hitTransform.TransformPoint(vertices[i]), hit.point));

                            //check if vertex is not touched
                            if(dist <= radius) {
                                colors[i] = Color.Lerp(colors[i], new Color(colors[i].r, colors[i].g, colors[i].b, 0), speedFade * Time.deltaTime);
                            }
                        }
                        // Mesh.colors returns a copy, so the faded colours reach the road only
                        // through InteractiveItemScript.vertexcolors.
                        hit.collider.gameObject.GetComponent<InteractiveItemScript>().vertexcolors = colors;
                        return;
                    }

                } else {
                    items.Clear();
                    items.TrimExcess();
                }
            } 
        }
    }
}
