// Stand-in for the outside weapons asset's launcher: each shot is a copy of its projectile.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public GameObject Projectile;

	public void Shoot()
	{
		Instantiate(Projectile, transform.position, transform.rotation);
	}
}
