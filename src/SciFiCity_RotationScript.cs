using UnityEngine;

/// <summary>
/// Spins this object about the world y axis at RotationSpeed degrees per second.
/// </summary>
public class SciFiCity_RotationScript : MonoBehaviour {

	public float RotationSpeed = 5;

	private Transform myTransform;
	private Vector3 currentEulers;

	// Use this for initialization
	void Start () {
		myTransform = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime keeps the speed frame-rate independent. At 5, a full turn takes 72
		// seconds.
		currentEulers.y += RotationSpeed * Time.deltaTime;

		// Overwrites the whole rotation, so any starting x or z tilt is lost on the first frame.
		myTransform.rotation = Quaternion.Euler (currentEulers);

	}
}
