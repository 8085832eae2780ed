/*
 * Routes EasyButton events to the launchers. "Fire1", whether pressed or held, fires both bullet
 * launchers together at most once per 0.2 s. "Fire2" fires the left and right rocket launchers in
 * turn. Update writes the remaining ammo to the labels, along with a rocket countdown that runs 3
 * s from the last rocket attempt. Handlers are added in OnEnable and removed in both OnDisable and
 * OnDestroy.
 */
using UnityEngine;

public class WeaponsController : MonoBehaviour {
	
	public MyHeliWeaponLauncher launcherLeft;
	public MyHeliWeaponLauncher launcherRight;
	public MyHeliWeaponLauncher launcherCenter;
	public MyHeliWeaponLauncher launcherLeft2;
	public MyHeliWeaponLauncher launcherRight2;
	
	private float lastTime = 0;
	public GUIText text_left_1;
	public GUIText text_left_2;
	public GUIText text_right_1;
	public GUIText text_tight_2;
	public GUIText canFireTimeText;
	private bool isRight = true;
	
	private float cdTime1 = 0.2f;
	private float cdTime2 = 3f;
	
	private float timetemp;
	
	private GameObject _NguiObject;
	private GameCallUI _gameCallUI;
	
	void OnEnable () {
		EasyButton.On_ButtonPress += On_ButtonPress;
		EasyButton.On_ButtonUp += On_ButtonUp;
		EasyButton.On_ButtonDown += On_ButtonDown;
	}
	void OnDisable () {
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp -= On_ButtonUp;
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	void OnDestroy () {
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp -= On_ButtonUp;
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	void On_ButtonDown (string buttonName){
		if(buttonName=="Fire1"){

			OnBulletFire();
		}
		if(buttonName=="Fire2"){
			OnRocketFire();
		}
	}

	public void OnRocketFire(){
			// isRight starts true, so the first rocket comes from launcherLeft2.
			if(isRight){
				launcherLeft2.Shoot();
				isRight = !isRight;
			}else{
				launcherRight2.Shoot();
				isRight = !isRight;
			}
			// The countdown restarts even if the launcher refused to fire.
			timetemp = Time.time;
	}

	void On_ButtonPress (string buttonName){
		if(buttonName=="Fire1"){
			OnBulletFire();
		}
	}
	
	public void OnBulletFire(){
		// With lastTime 1.0, the next volley comes once Time.time passes 1.2.
		if(Time.time-lastTime>cdTime1){
			launcherLeft.Shoot();
			launcherRight.Shoot();
			lastTime = Time.time;
		}
	}
	
	void On_ButtonUp (string buttonName){
	}

	// Use this for initialization
	void Start () {
		timetemp = Time.time;
		
		_NguiObject= GameObject.FindGameObjectWithTag("NGUI");
		
		if(_NguiObject)
			_gameCallUI = _NguiObject.GetComponent<GameCallUI>();
	}
	
	// Update is called once per frame
	void Update () {
		if(text_left_1)
			text_left_1.text = "左边子弹数量还剩："+launcherLeft.Ammo;
		if(text_right_1)
			text_right_1.text = "右边子弹数量还剩："+launcherRight.Ammo;
		if(text_left_2)
			text_left_2.text = "左边导弹数量还剩："+launcherLeft2.Ammo;
		if(text_tight_2)
			text_tight_2.text = "右边导弹数量还剩："+launcherRight2.Ammo;
		if(canFireTimeText){
			
			float cdTime = cdTime2;
			// If both rocket launchers are empty the label stays at the full 3; otherwise, 1.2 s
			// after a rocket it shows 1.8.
			if(launcherLeft2.Ammo!=0 || launcherRight2.Ammo!=0){
				float time = Time.time-timetemp;
				if(time<cdTime2){
					cdTime = cdTime2 - time;
				}else{
					// After 3 s have passed, the label shows 0.
					cdTime = 0;
				}
			}
			canFireTimeText.text = "" + cdTime;
		}
	}
}
