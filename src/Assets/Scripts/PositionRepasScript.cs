/*
 * Holds a slot position and the card linked to that slot.
 */
using UnityEngine;

public class PositionRepasScript : MonoBehaviour {

	public int position;

	public CardClass cardLinked;
}
