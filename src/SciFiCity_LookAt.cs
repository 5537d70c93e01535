using UnityEngine;

/// <summary>
/// Turns this object every frame so its forward axis points at LookAtTransform.
/// </summary>
public class SciFiCity_LookAt : MonoBehaviour {

	Transform myTransform;
	public Transform LookAtTransform;

	// Use this for initialization
	void Start () {
		myTransform = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// LookAtTransform must be assigned, since its position is read every frame.
		myTransform.LookAt (LookAtTransform.position);
	}
}
