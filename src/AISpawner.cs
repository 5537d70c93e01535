using UnityEngine;

/// <summary>
/// Spawns a RobotBikeController enemy from its prefab at this spawner and sends it after Target.
/// </summary>
public class AISpawner : EnemySpawner<RobotBikeController>
{
	protected override void SetTarget(RobotBikeController enemy, Transform target)
	{
		enemy.Target = target;
	}
}
