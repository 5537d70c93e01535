using UnityEngine;

/// <summary>
/// Spawns a RobotAI enemy from its prefab at this spawner and sends it after Target.
/// </summary>
public class TransformableAISpawner : EnemySpawner<RobotAI>
{
	protected override void SetTarget(RobotAI enemy, Transform target)
	{
		enemy.Target = target;
	}
}
