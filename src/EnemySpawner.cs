using UnityEngine;

/// <summary>
/// Spawns an enemy from its prefab at this spawner and sends it after Target.
/// </summary>
public abstract class EnemySpawner<T> : MonoBehaviour where T : MonoBehaviour
{
	public Transform Target;
	public T AIPrefab;

	T spawned;

	// Sets the transform that this type of enemy chases.
	protected abstract void SetTarget(T enemy, Transform target);

	protected void Start()
	{
		spawned = Instantiate(AIPrefab, transform.position, transform.rotation);
		spawned.gameObject.SetActive(true);
		SetTarget(spawned, Target);
	}

	// Called when the player changes form, so the enemy chases the form that is now active.
	public void SwitchTarget(GameObject target)
	{
		Target = target.transform;
		if (spawned)
			SetTarget(spawned, Target);
	}
}
