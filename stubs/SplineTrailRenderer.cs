// Stand-in for the "Spline Trail Renderer" asset's component (draws a trail behind a moving
// object): only its emit switch; nothing is drawn.
using UnityEngine;

public class SplineTrailRenderer : MonoBehaviour
{
    public bool emit = true;
}
