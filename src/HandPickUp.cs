/*
 * Picks up a traffic car on trigger contact and throws it during an animation. OnTriggerEnter
 * replaces the touched car with a spawned copy held as a child of this object at Ref's local pose.
 * Update then waits for the parent's "car throw" state and releases that copy with physics and a
 * forward push. Car is the handle shared by both steps.
 */
using UnityEngine;

public class HandPickUp : MonoBehaviour {

	public Animator 						ParentAnim;
	public Transform 						Ref;
	
	GameObject 								Car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	if(ParentAnim.GetCurrentAnimatorStateInfo(2).IsName("car throw"))
		{
		// Layer 2 holds the throw clip. Past 21% of it the held car is let go only once, because
		// Car is cleared below and stays null until the next pickup.
		if(ParentAnim.GetCurrentAnimatorStateInfo(2).normalizedTime > .21f && Car)
			{
            Car.GetComponent<Rigidbody>().mass = 2500;
            Car.GetComponent<Rigidbody>().useGravity = true;
            Car.GetComponent<Rigidbody>().isKinematic = false;
            Car.GetComponent<Rigidbody>().AddForce(transform.root.forward * 8000000);
            Car.transform.parent = null;
                Car = null;
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("TrafficCar"))
		{
		Car = col.gameObject.GetComponent<TSSimpleCar>().DeadIts;
        Car = Instantiate(Car, col.gameObject.transform.position, col.gameObject.transform.rotation);

        Car.GetComponent<Rigidbody>().useGravity = false;
        Car.transform.parent = this.gameObject.transform;
        Car.transform.localPosition = Ref.localPosition;
        Car.transform.localRotation = Ref.localRotation;
            if (col != null)
    	    {    if(col.gameObject !=  null)
            print("col is col.gameobject is ");
                else
            print("col.gameobject not ");
    	    }
            else
            print("col not ");
            col.gameObject.SetActive(false);
            if (col != null)
            {
                if (col.gameObject != null)
                    print("col1 is col.gameobject is ");
                else
                    print("col1.gameobject not ");
            }
            else
                print("col1 not ");
            if (GetComponent<BoxCollider>() && GetComponent<BoxCollider>().enabled)
                GetComponent<BoxCollider>().enabled = false;
                   return;
		}
}
}
