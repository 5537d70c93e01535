/*
 * Drives an enemy that chases its Target with a NavMeshAgent as a car and becomes a walking
 * humanoid once close. Update switches state by distance and starts the transform animation when
 * the state changes. In robot state it also feeds the humanoid animator. An animation event then
 * calls TransformationComplete to swap the car model for the humanoid. Die picks its death
 * handling from the current state.
 */
using UnityEngine;

public class RobotAI : MonoBehaviour
{
    public TransformStates TransformState;
    TransformStates LastTransformState;
    public NavAgentProperty[] Properties;
    public Transform Target;
    public UnityEngine.AI.NavMeshAgent navAgent;
    float distance;
    public float TargetDistance;
	
	// Trasformable bot including kamaz model
	public GameObject 						TransformableBot;
	public Animator 						TransformableBotAnim;
	
	// Humanoid behaviors when traffic car is transformed into humanoid
	public GameObject 						HumanoidAI;
	public Animator 						HumanoidAIAnim;
	
    float YPrevAngle;
    float m_Yaw;
    
		
	[HideInInspector]public bool 			dead;
	
	public GameObject 						CarDeadEffect;

    void Start()
    {
        TransformState = LastTransformState = TransformStates.car;
    }

    // Update is called once per frame
    void Update()
    {
    distance = Vector3.Distance(transform.position, Target.position);
	//Transform behaviors
    if (distance < TargetDistance)
    {
        // Nothing sets the state back to car, so once inside TargetDistance the bot stays a robot
        // even if the target moves away.
        TransformState = TransformStates.robot;
    }

    if (LastTransformState != TransformState)
    {
         switch (TransformState)
         {
		 case TransformStates.robot:
            TransformableBotAnim.SetBool("to robot", true);
            break;
        }
	}
		
    switch (TransformState)
		{
		case TransformStates.robot:
            // Speed is sent as a fraction of the agent's top speed, e.g. 1.75 / 3.5 gives 0.5.
            HumanoidAIAnim.SetFloat("speed", navAgent.velocity.magnitude / navAgent.speed);
            if (!dead) { UpdateRotation(); }
            // Yaw is the signed turn since the previous frame, measured from YPrevAngle, which is
            // stored at the end of Update, e.g. 350° to 10° gives 20.
            m_Yaw = Mathf.DeltaAngle(YPrevAngle, transform.eulerAngles.y);
            HumanoidAIAnim.SetFloat("yaw", m_Yaw);
            break;
		}
        navAgent.SetDestination(Target.position);
        LastTransformState = TransformState;
        YPrevAngle = transform.eulerAngles.y;
    }


    void UpdateRotation()
    {
    Vector3 euler = transform.eulerAngles;
    euler.y = Quaternion.LookRotation(Target.position - transform.position).eulerAngles.y;
    // Each frame, yaw moves 6*deltaTime of the way to the target, about 10% at 60 fps. Pitch and
    // roll stay as they were.
    euler.y = Mathf.LerpAngle(transform.eulerAngles.y, euler.y, 6 * Time.deltaTime);
    transform.rotation = Quaternion.Euler(euler);
    }

	/**
	 *	Trigger from animation
	 **/
	public void TransformationComplete()
	{
		switch(TransformState)
		{
		case TransformStates.robot:
			TransformableBot.SetActive(false);
			HumanoidAI.SetActive(true);
			break;
		}
	}
	
	public void Die()
	{
    dead = true;
    switch (TransformState)
		{
     case TransformStates.car:
			GetComponent<DamageManager>().Effect = CarDeadEffect;
			GetComponent<DamageManager>().Dead();
			Destroy(gameObject, 10f);
			break;
     case TransformStates.robot:
			HumanoidAI.GetComponent<HumanoidAI>().shoot = false;
            HumanoidAIAnim.SetBool("dead", true);
			Destroy(gameObject, 10f);
			break;
        }
    }

    public enum TransformStates { car, robot }
}
