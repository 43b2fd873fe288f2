/*
 * Holds a notification's id, shown flag and a stored coroutine handle.
 */
using UnityEngine;

public class NotificationScript : MonoBehaviour {

    public int id;
    public bool isShowed;
    public Coroutine hide;
}
