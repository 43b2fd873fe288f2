// Stand-in for the EasyTouch 5 asset (touch gestures, namespace HedgehogTeam.EasyTouch) and its
// EasyTouch Controls' ETCInput: the gesture events, raised here by the example program instead of
// a touch screen.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        public int fingerIndex;
        public int touchCount;
        public Vector2 startPosition;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float actionTime;
        public float deltaTime;
        public GameObject pickedObject;
        public bool isOverGui;
    }

    public class Gesture : BaseFinger
    {
        public EasyTouch.SwipeDirection swipe;
        public float swipeLength;
        public Vector2 swipeVector;
        public float deltaPinch;
        public float twistAngle;
    }

    public class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }

        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void PinchHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);

        public static event SimpleTapHandler On_SimpleTap;
        public static event PinchHandler On_Pinch;
        public static event PinchEndHandler On_PinchEnd;
        public static event DragStartHandler On_DragStart;
        public static event DragHandler On_Drag;
        public static event DragEndHandler On_DragEnd;

        // Fingers on the screen, as the example sets it.
        public static int touchCount;

        /// <summary>
        /// Returns whatever the example last assigned to touchCount; EasyTouch's own GetTouchCount
        /// counts the fingers actually on the screen.
        /// </summary>
        public static int GetTouchCount() { return touchCount; }

        public static void RaiseSimpleTap(Gesture gesture) { if (On_SimpleTap != null) On_SimpleTap(gesture); }
        public static void RaisePinch(Gesture gesture) { if (On_Pinch != null) On_Pinch(gesture); }
        public static void RaisePinchEnd(Gesture gesture) { if (On_PinchEnd != null) On_PinchEnd(gesture); }
        public static void RaiseDragStart(Gesture gesture) { if (On_DragStart != null) On_DragStart(gesture); }
        public static void RaiseDrag(Gesture gesture) { if (On_Drag != null) On_Drag(gesture); }
        public static void RaiseDragEnd(Gesture gesture) { if (On_DragEnd != null) On_DragEnd(gesture); }

        internal static void ResetState()
        {
            On_SimpleTap = null;
            On_Pinch = null;
            On_PinchEnd = null;
            On_DragStart = null;
            On_Drag = null;
            On_DragEnd = null;
            touchCount = 0;
        }
    }
}

// EasyTouch Controls' input settings: only kept, for inspection.
public static class ETCInput
{
    static readonly Dictionary<string, float> sensitivities = new Dictionary<string, float>();

    public static void SetAxisSensitivity(string axisName, float sensitivity) { sensitivities[axisName] = sensitivity; }

    public static float GetAxisSensitivity(string axisName)
    {
        float value;
        return sensitivities.TryGetValue(axisName, out value) ? value : 0f;
    }
}
