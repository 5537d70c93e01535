// Stand-in for the outside camera asset's free-look camera: it turns to look at its target each frame.
using UnityEngine;

public class FreeLookCam : MonoBehaviour
{
	public Transform target;

	public void SetTarget(Transform newTransform)
	{
		target = newTransform;
	}

	void Update()
	{
		if (target)
			transform.LookAt(target);
	}
}
