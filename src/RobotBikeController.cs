/*
 * Moves this object toward a target and fires its selected weapon when close, with Update checking
 * distance every frame and scheduling LaunchWeapon through Invoke. Die hides the object, sets dead
 * so Update stops acting, and spawns a replacement whose rigidbodies are pushed and then removed.
 */
using UnityEngine;

public class RobotBikeController : MonoBehaviour {
    public Transform Target;
    public GameObject[] WeaponLists;
    public int CurrentWeapon;
    public bool dead;
    public GameObject DeadAI;

    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Between 10 and 30 units from the target the bike neither turns nor moves. Within 10 it
        // aims and fires one second later, once a second while it stays there.
        if (Vector3.Distance(transform.position, Target.transform.position) < 10 && dead==false) {
            // Using the bike's own height makes LookAt turn it only about the vertical axis.
            Vector3 lookPos = new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z);
            transform.LookAt(lookPos);
            // Only one pending call is allowed, so firing is capped at one shot per second.
            if (!IsInvoking("LaunchWeapon"))
                Invoke("LaunchWeapon", 1);
        }
        
        if (Vector3.Distance(transform.position, Target.transform.position) > 30 && dead == false) {
            Vector3 lookPos = new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z);
            // This moves 2 units per second, about 0.033 per frame at 60 fps.
            transform.position = Vector3.MoveTowards(this.gameObject.transform.position, Target.transform.position, 2 * Time.deltaTime);
            transform.LookAt(lookPos);
        }
    }

    public void LaunchWeapon() {
        // An index past the array or an empty slot fires nothing.
        if (CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null) {
            WeaponLists[CurrentWeapon].gameObject.GetComponent<WeaponLauncher>().Shoot();
        }
    }

    public void Die() {
        this.gameObject.SetActive(false);
        dead = true;
        GameObject newAI = Instantiate(DeadAI, this.transform.position, this.transform.rotation);
        foreach (Rigidbody rb in newAI.GetComponentsInChildren<Rigidbody>())
        {
            // Every rigidbody is pushed along the target's facing direction.
            rb.AddForce(Target.transform.forward * 1000);
        }
       
        Destroy(newAI, 3f);
    }

    public void offthis_obj() {
        // Unlike Die, this only hides the object and leaves dead unset.
        this.gameObject.SetActive(false);
    }

    public void onHit() {
    }
}
