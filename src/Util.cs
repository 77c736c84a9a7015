using UnityEngine;

public static class Util {

	/// <summary>
	/// Hides the object's renderer and turns off its collider, so a hidden button takes no click.
	/// </summary>
	public static void SetGOInvisible(GameObject go) {
		go.GetComponent<Renderer>().enabled = false;
		go.GetComponent<Collider2D>().enabled = false;
	}

	public static void SetGOVisible(GameObject go) {
		go.GetComponent<Renderer>().enabled = true;
		go.GetComponent<Collider2D>().enabled = true;
	}
}
