/*
 * Holds per-object state fields (owner, type, direction, follow target and flags) with no behavior
 * of its own, for other scripts to read and write.
 */
using UnityEngine;

public class Base : MonoBehaviour {

	[HideInInspector]
	public GameObject Owner;

	public EObjType BaseObjType;

	[HideInInspector]
	public Vector3 BaseDir;

	[HideInInspector]
	public GameObject BaseFollowing;

	[HideInInspector]
	public bool BaseIsEnabled;

	[HideInInspector]
	public bool BaseIsTarget;

	[HideInInspector]
	public bool BaseGameOver;

	[HideInInspector]
	public bool AwayFromSpaceShip = true;
}
