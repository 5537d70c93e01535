using UnityEngine;
 
// Humanoid AI with rifles and machine guns that was transformed from robot

[RequireComponent (typeof (Animator))]
public class HumanoidAI : MonoBehaviour 
{
	//Target of our humanoid
	public Transform						Target;		//This transform could be overrided by robot ai itself. Please note that
	public Vector3 							TargetOffset;	//Because we track the head of humanoid, we may need target offset
	[HideInInspector]public Vector3			TargetOffsetToUse;
	public RobotAI							RoboParent;		// Target here is traffc car. We track traffic car's center. If we don't change target offset dynamically, humanoid shoot to sky
															// even though target is below it.
	//Our guns
	public GameObject[]						WeaponLists;
	public GameObject[]						GunsLists;
	
	//Left ik targets for two handed guns like rifle
	public Transform[] 						LeftIks;
	
	//Gun obj initial rotations
	private Quaternion[]					IniRotations;
	
	private int								CurrentWeapon;
	
	//Shouldi shoot ?
	public bool 							shoot;
		



	/// <summary>
	/// IniRotations is sized from WeaponLists but filled from GunsLists, so GunsLists needs at
	/// least as many entries. Target is copied from RoboParent only here; this class never reads it
	/// again.
	/// </summary>
	void Awake()
	{
		//Gun Obj initial rotations
		IniRotations = new Quaternion[WeaponLists.Length];
		for(int i = 0; i < IniRotations.Length; i++)
		{
			IniRotations[i] = GunsLists[i].transform.localRotation;
		}
		
		//Target takes target from robo parent
		Target = RoboParent.Target;
		TargetOffsetToUse = TargetOffset;
	}
	

	/// <summary>
	/// LaunchWeapon runs before the checks below, so a frame that starts with shoot still true
	/// fires once more even if the target has just gone inactive or died.
	/// </summary>
	void Update () 
    {
		//If shoot
		if(shoot)
         {
             LaunchWeapon();
         }
		
		//Determin shoot or not - Target is deactive, don't shoot
		if(!Target.gameObject.activeInHierarchy)
		{
			shoot = false;
			return;
		}
		
		//Target (player) is dead, don't shoot
		if(Target.gameObject.GetComponent<MyThirdPersonCharacter>() && Target.gameObject.GetComponent<MyThirdPersonCharacter>().dead)
		{
			shoot = false;
			return;
		}
		
		//Target is no player or car, don't shoot
		if(!Target.gameObject.GetComponent<MyThirdPersonCharacter>() && !Target.gameObject.GetComponent<RCC_CarControllerV3>())
		{
			shoot = false;
			return;
		}
		
		//Otherwise shoot (probably)
    	if(Target.gameObject.activeInHierarchy)
		{
			//When target is player or car
			if(	Target.gameObject.GetComponent<MyThirdPersonCharacter>() ||
                Target.gameObject.GetComponent<RCC_CarControllerV3>()
					  )
			{
				//Determine aiming
				if(!RoboParent.HumanoidAIAnim.GetCurrentAnimatorStateInfo(1).IsName("rifle idle"))
				{ 
                    shoot = false; 
                }
								
				// Firing starts only when the "rifle idle" state on animator layer 1 is more than
				// 10% through. Leaving that state stops it.
				if (RoboParent.HumanoidAIAnim.GetCurrentAnimatorStateInfo(1).IsName("rifle idle"))
				{
					if (RoboParent.HumanoidAIAnim.GetCurrentAnimatorStateInfo(1).normalizedTime > .1f)
					{
                        shoot = true;
					}
				}
			}
		}
  	  }
  
    //IK has to be calculated during OnAnimatorIK function
	void OnAnimatorIK(int layer)
	{
		if(shoot)
		{
			// Only the left hand is pinned, to the LeftIks entry for the current weapon. LeftIks
			// needs an entry for every weapon index.
			RoboParent.HumanoidAIAnim.SetIKPosition(AvatarIKGoal.LeftHand, LeftIks[CurrentWeapon].position);
			RoboParent.HumanoidAIAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
		}
	}
	
	/*
	 Gun object rotations are in OnAnimatorMove function
	 */
	void OnAnimatorMove()
	{
		if(shoot)
		{
        
            Vector3 euler = GunsLists[CurrentWeapon].transform.eulerAngles;
            Quaternion qs;
         
            //if the target is traffic car, don't use target offset (otherwise our gun object nay shoot above traffic car)
			if(Target.GetComponent<RCC_CarControllerV3>())
			{
			qs = Quaternion.LookRotation(Target.position
                - GunsLists[CurrentWeapon].transform.position);
			}
			else
			{
            qs = Quaternion.LookRotation(Target.position + TargetOffsetToUse
                - GunsLists[CurrentWeapon].transform.position);
			}

            // Pitch and yaw come from the look rotation. The gun keeps its own roll (z).
            euler.x = qs.eulerAngles.x;
            euler.y = qs.eulerAngles.y;
            GunsLists[CurrentWeapon].transform.rotation = Quaternion.Euler(euler);
		}
		else
		{
            //ini rotation for when we are not firing
            GunsLists[CurrentWeapon].transform.localRotation = IniRotations[CurrentWeapon];
		}
	}
	
	//Launch weapon by index (boss use this to determin which weapon to shoot)
	public void LaunchWeapon(int index)
	{
		CurrentWeapon = index;
		// CurrentWeapon takes the index even when the range check skips the shot.
		if(CurrentWeapon < WeaponLists.Length
		&& WeaponLists[index] != null)
			WeaponLists[index].gameObject.GetComponent<WeaponLauncher>().Shoot();
	}
	
	//Launch weapon by function (this humanoid ai determin which weapon to shoot
	public void LaunchWeapon()
	{
		if(CurrentWeapon < WeaponLists.Length
		&& WeaponLists[CurrentWeapon] != null)
			WeaponLists[CurrentWeapon].gameObject.GetComponent<WeaponLauncher>().Shoot();
	}
	
	///Slect weapon
	public void SelectWeapon(int index)
	{
		// The old weapon is hidden before the new one is shown. An index outside the list leaves
		// the selection unchanged.
		if(WeaponLists.Length > index && index >= 0)
		{
			WeaponLists[CurrentWeapon].SetActive(false);
			CurrentWeapon = index; 
			WeaponLists[CurrentWeapon].SetActive(true);
		}
	}

	///Set which gun objs to be active
	void OnDisable()
	{
		foreach(GameObject obj in WeaponLists)
		{
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// The integer Random.Range excludes its maximum, so three weapons give 0, 1 or 2. OnDisable
	/// hides them all, so exactly one is visible after re-enable.
	/// </summary>
	void OnEnable()
	{
		//Randomly select weapon
		CurrentWeapon = Random.Range(0, WeaponLists.Length);
		WeaponLists[CurrentWeapon].SetActive(true);
	}
}
