/*
 * Shakes the attached camera. Shake records the starting pose and the intensity, and CamShake
 * jitters position and rotation on each physics step while the intensity falls by a fixed decay.
 */
using UnityEngine;
using System.Collections;

public class CameraEffects : MonoBehaviour {
	
	public static CameraEffects Current;
	
	float decay;
	float intensity;
	Vector3 originPosition;
	Quaternion originRotation;
	Quaternion defaultQuaternion = Quaternion.identity;
	Vector3 aux = Vector3.zero;
	
	void Awake() {
		Current = this;
	}
	
	public void Shake(float intensity) {
		originPosition = transform.position;
		originRotation = transform.rotation;
		this.intensity = intensity;
		// At 0.005 per fixed step, an intensity of 0.5 lasts 100 steps, about 2 s at Unity's
		// default 0.02 s fixed timestep.
		decay = 0.005f;
		StartCoroutine(CamShake());
	}
	public IEnumerator CamShake() {
		while(intensity > 0) {
			aux = originPosition + Random.insideUnitSphere * intensity;
			aux.z = -10;
			transform.position = aux;
			transform.rotation = new Quaternion(originRotation.x + Random.Range(-intensity,intensity) * .2f,
			                                    originRotation.y + Random.Range(-intensity,intensity) * .2f,
			                                    originRotation.z,
			                                    originRotation.w);
			intensity -= decay;
			yield return new WaitForFixedUpdate();
		}
		// Resets to (0,0,-10) with the identity rotation, not to the saved origin.
		transform.position = new Vector3(0,0,-10);
		transform.rotation = defaultQuaternion;
		yield return null;
	}
}
