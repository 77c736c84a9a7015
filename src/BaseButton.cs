/*
 * Tags a clickable collider with the action that Buttons runs when its click raycast hits it.
 */
using UnityEngine;

public class BaseButton : MonoBehaviour {
	public EButton ButtonType;
}
