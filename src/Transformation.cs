/*
 * Switches the player between the robot and the selected vehicle through a shared intermediate
 * model whose animation plays the change. TransformRobot and TransFormBack show GenericObj at the
 * current body's pose, set its "transform" parameter and record the direction in TransformingBack.
 * Update waits for that clip to finish, then activates the destination body, cameras, controls and
 * spawner targets. HP and hp are copied between the robot's and the vehicle's DamageManager at
 * each step, so health carries over. currentId, fixed in Start, selects which TransformedList
 * entry is the vehicle.
 */
using UnityEngine;
using System.Collections;


public class Transformation : MonoBehaviour
{
	public Transform 					CameraPivot;
	
	public FreeLookCam                  RoboCam;
    public GameObject                   Robot;
    public GameObject                   RobotCam;
    public GameObject                   BikeCam;
	
	public GameObject 					GenericObj;
	public Animator 					GenericAnim;
	
	public Transform 					GenericHead;
	public Transform 					RobotHead;
	
	public Transformed[] 				TransformedList;
	public GameObject[] 				Player_Selection;
	public GameObject                   Controls;
    public GameObject maincam;
   public TransformableAISpawner                AISpawner;
    public AISpawner AiSpawner;
	int currentId;
	
	//Preventing multiple clicks
	bool TransformingBack;
    public GameObject pivotforbot, pivotforcar;

    // Use this for initialization
    void Start () 
    {
        // The saved choice indexes both Player_Selection and TransformedList, so both arrays need
        // an entry at that index.
        int id = PlayerPrefs.GetInt("SelectedHorse");
        Player_Selection[id].SetActive(true);
        currentId = id;

       
      TransformedList[currentId].Cam.GetComponent<BikeCamera>().target = TransformedList[currentId].TransformedObj.transform;


    }
	
	// Update is called once per frame
	void Update () 
	{
		//Transfer robot to car - after animation
		if(GenericObj.activeInHierarchy)
			if(GenericAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				// This runs only when GenericObj is active and its layer-0 clip has reached its
				// end (normalizedTime 1). Both branches deactivate GenericObj, so the handover
				// happens once per transformation.
				if(TransformingBack)
				{
                    BikeCam.SetActive(false);
                    RobotCam.SetActive(true);
                    GenericObj.SetActive(false);
                    Robot.SetActive(true);
                    Robot.transform.position = GenericObj.transform.position;
                    Robot.transform.rotation = GenericObj.transform.rotation;
                    Robot.transform.localScale = GenericObj.transform.localScale;
                    RoboCam.SetTarget(RobotHead.transform);

                    if (Controls)
                    {
                        Controls.SetActive(true);

                    }
                    AISpawner.SwitchTarget(Robot);
                    AiSpawner.SwitchTarget(Robot);

                    Robot.GetComponent<DamageManager>().HP = TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().HP;
                    Robot.GetComponent<DamageManager>().hp = TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().hp;

                    return;
				}


				GenericObj.SetActive(false);
                TransformedList[currentId].Controls.SetActive(true);
                TransformedList[currentId].TransformedObj.SetActive(true);
                TransformedList[currentId].Cam.enabled = true;
                TransformedList[currentId].Cam.GetComponent<BikeCamera>().target = TransformedList[currentId].TransformedObj.transform;
                // The vehicle is placed one unit above the model's position, e.g. y 0 becomes y 1.
                TransformedList[currentId].TransformedObj.transform.position = GenericObj.transform.position + Vector3.up;
                TransformedList[currentId].TransformedObj.transform.rotation = GenericObj.transform.rotation;

                BikeCam.SetActive(true);
                RobotCam.SetActive(false);
                AISpawner.SwitchTarget(TransformedList[currentId].TransformedObj);
                AiSpawner.SwitchTarget(TransformedList[currentId].TransformedObj);

                TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().HP = Robot.GetComponent<DamageManager>().HP;
                TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().hp = Robot.GetComponent<DamageManager>().hp;


            }
	}
	
	public void TransformRobot(int id)
	{
        // armed is read before Arm(1) is called. If it was above 0, the change waits half a second
        // through TransformIt_C; otherwise it starts at once. The id argument is not read.
        int armed = Robot.GetComponent<MyThirdPersonUserControl>().armed;
          if (Robot.GetComponent<MyThirdPersonUserControl>() != null)
        Robot.GetComponent<MyThirdPersonUserControl>().Arm(1);
   
   
        if (armed > 0)
            StartCoroutine(TransformIt_C());
            else
            TransformIt();
	}
	
	void TransformIt()
	{
        // Marks the robot-to-vehicle direction, which Update checks when the clip ends.
        TransformingBack = false;

        if (Controls)
        {
            Controls.SetActive(false);
        }
        Robot.SetActive(false);
        GenericObj.SetActive(true);

        GenericObj.transform.position = Robot.transform.position;
        GenericObj.transform.rotation = Robot.transform.rotation;
        GenericObj.transform.localScale = Robot.transform.localScale;
GenericAnim.SetInteger("transform", 0);
        // Health is copied to the vehicle now and again when Update finishes the change.
        TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().HP = Robot.GetComponent<DamageManager>().HP;
        TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().hp = Robot.GetComponent<DamageManager>().hp;


        RoboCam.SetTarget(RobotHead.transform);

    }

    IEnumerator  TransformIt_C()
    {
        yield return new WaitForSeconds(.5f); 
        TransformIt();
    }

    /// <summary>
    /// Starts the vehicle-to-robot change. GenericObj appears at the vehicle's position with
    /// identity rotation and plays the "transform" = 1 clip while the vehicle, its controls and its
    /// camera are hidden. Update completes the switch.
    /// </summary>
    public void TransFormBack()
	{GenericObj.transform.position = TransformedList[currentId].TransformedObj.transform.position;

        //Before return.. don't want to look weird


       
        GenericObj.transform.rotation = Quaternion.identity;

        RoboCam.enabled = true;
        TransformingBack = true;

		GenericObj.SetActive(true);

		// 1 selects the return clip here, where TransformIt uses 0.
		GenericAnim.SetInteger("transform", 1);

		TransformedList[currentId].Controls.SetActive(false);
        TransformedList[currentId].TransformedObj.SetActive(false);
        TransformedList[currentId].Cam.enabled =false;
   Robot.GetComponent<DamageManager>().HP = TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().HP;
        Robot.GetComponent<DamageManager>().hp = TransformedList[currentId].TransformedObj.GetComponent<DamageManager>().hp;

     
    }
}
