// Stand-in for the outside vehicle asset's camera: it turns to look at its target each frame.
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (target)
			transform.LookAt(target);
	}
}
