// Stand-in for the outside weapons asset's health component.
using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public int HP;
	public int hp;
	public GameObject Effect;

	public void Dead()
	{
		if (Effect)
			Instantiate(Effect, transform.position, transform.rotation);
	}
}
