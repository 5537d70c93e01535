using UnityEngine;

/// <summary>
/// Spawns a RobotBikeController enemy from its prefab at this spawner and sends it after Target.
/// </summary>
public class AISpawner : MonoBehaviour
{
	public Transform Target;
	public RobotBikeController AIPrefab;

	RobotBikeController spawned;

	void Start()
	{
		spawned = Instantiate(AIPrefab, transform.position, transform.rotation);
		spawned.gameObject.SetActive(true);
		spawned.Target = Target;
	}

	// Called when the player changes form, so the enemy chases the form that is now active.
	public void SwitchTarget(GameObject target)
	{
		Target = target.transform;
		if (spawned)
			spawned.Target = Target;
	}
}
