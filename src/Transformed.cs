using UnityEngine;

// One vehicle the player robot can turn into, with its own controls and camera.
[System.Serializable]
public class Transformed
{
	public GameObject TransformedObj;
	public GameObject Controls;
	// A BikeCamera sits on the same object.
	public Camera Cam;
}
