using UnityEngine;

// The player robot's controls. armed is the weapon in hand, 0 when unarmed.
public class MyThirdPersonUserControl : MonoBehaviour
{
	public int armed;

	public void Arm(int weapon)
	{
		armed = weapon;
	}
}
