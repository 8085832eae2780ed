/*
 * On each frame that Fire1 is held, asks the MyHeliWeaponLauncher on the selected WeaponLists entry to
 * shoot. Entries that are null or past the end are skipped.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public GameObject[] WeaponLists;
	public int CurrentWeapon=0;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if(Input.GetButton("Fire1"))
		{
			LaunchWeapon();
		}
	}
	
	
	public void LaunchWeapon(int index)
	{
		// The choice is stored first, so later calls without an index keep firing this weapon.
		CurrentWeapon = index;
		if (CurrentWeapon<WeaponLists.Length && WeaponLists[index]!=null)  WeaponLists[index].gameObject.GetComponent<MyHeliWeaponLauncher>().Shoot();
	}
	
	public void LaunchWeapon()
	{
		if (CurrentWeapon<WeaponLists.Length && WeaponLists[CurrentWeapon]!=null)  WeaponLists[CurrentWeapon].gameObject.GetComponent<MyHeliWeaponLauncher>().Shoot();
	}
}
