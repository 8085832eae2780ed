/*
 * Turns EasyButton events into weapon calls on the WeaponsController on the same object: Fire2's
 * down event fires a rocket and Fire1's press event fires bullets. Handlers are attached in
 * OnEnable and removed in OnDisable and OnDestroy.
 */
using UnityEngine;

public class WeaponsFire:MonoBehaviour
{
	public WeaponsController heliWeapons;
	
	void OnEnable()
	{
		EasyButton.On_ButtonPress+= On_ButtonPress;
		EasyButton.On_ButtonUp+= On_ButtonUp;
		EasyButton.On_ButtonDown+=On_ButtonDown;
	}
	
	void OnDisable()
	{
		EasyButton.On_ButtonPress-= On_ButtonPress;
		EasyButton.On_ButtonUp-= On_ButtonUp;
		EasyButton.On_ButtonDown-=On_ButtonDown;
	}
	
	void OnDestroy()
	{
		EasyButton.On_ButtonPress-= On_ButtonPress;
		EasyButton.On_ButtonUp-= On_ButtonUp;
		EasyButton.On_ButtonDown-=On_ButtonDown;
	}
	
	void Start()
	{
		heliWeapons = GetComponent<WeaponsController>();
	}
	void Update () 
	{
	
	}
	
	void On_ButtonDown(string buttonName)
	{
		if(buttonName== "Fire2")
		{
			heliWeapons.OnRocketFire();
		}
	}
	
	void On_ButtonPress(string buttonName)
	{
		if(buttonName== "Fire1")
		{
			heliWeapons.OnBulletFire();
		}
	}
	
	void On_ButtonUp (string buttonName)
	{
	}
}
