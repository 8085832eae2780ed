/*
 * Draws a centred crosshair and points every weapon at a spot ahead of the view centre. When
 * Seeker is on, it also picks a tagged object inside the aim cone and the lock range. Update does
 * the aiming and picks the target, gives the target to each MyHeliWeaponLauncher, and drops it
 * once it leaves the range or the cone. OnGUI draws the crosshair and a lock marker over the
 * private target that Update shares with it.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour
{
	/// <summary>
	/// Update sets _width to 16% of the screen width on every frame, so a value set in the
	/// inspector lasts only until the first Update.
	/// </summary>
	public float _width=40, maxDistanse=100;
	
	public Transform test;
	public Transform camera_transform;
	public Transform[] weapons;
	
	private Camera camera;
	
	public Texture2D tex;
	public Vector2 pos;	
	public Vector3 pickPoint;
	
	private RaycastHit hit;
	
	public Texture2D TargetLockOnTexture;
	public Texture2D TargetLockedTexture;
	public bool ShowHUD=true; 
	public float DistanceLock=200.0f;
	public float TimeToLock=2.0f;
	/// <summary>
	/// This is the minimum dot product between the camera's forward and the direction to a target;
	/// 0.8 gives a cone of about 37 degrees.
	/// </summary>
	public float AimDirection=0.8f; 
	public bool Seeker=false; 
	private float timetolockcount=0.0f;
	public string [] TargetTag = { "Enemy" };
	[HideInInspector] public GameObject Target;
	public float ReloadTime =1.0f; 
	private float reloadTimeTemp;
	public AudioClip SoundReloading;
	public AudioClip SoundReloaded;
	[HideInInspector] public bool Reloading=false;
	[HideInInspector] public float ReloadingProcess=0.0f;
	private GameObject target;
	
	private GUIStyle guiStyle = new GUIStyle(); 
	
	void Start()
	{
		camera = camera_transform.camera;
	}
	
	void Update ()
	{
		Vector3 fwd = camera.transform.TransformDirection (Vector3.forward);
		Vector3 pickPoint = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.nearClipPlane));
		// The aim point is at the centre of the screen, maxDistanse/2 beyond the near plane, which
		// with the default of 100 is 50 units past it.
		test.position = camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, camera.nearClipPlane+maxDistanse/2.0f));
		test.position = new Vector3(test.position.x, test.position.y+5.0f, test.position.z);
		if (weapons.Length > 0)
		{
			Vector3 moveTo = new Vector3( test.position.x, test.position.y, test.position.z);
			foreach (Transform weap in weapons)	weap.LookAt(test.position); 
		}
		if (Seeker) 
		{
			for (int i=0;i<TargetTag.Length;i++)
			{
				if (GameObject.FindGameObjectsWithTag(TargetTag[i]).Length > 0)
				{
					GameObject[] Targets = GameObject.FindGameObjectsWithTag(TargetTag[i]);
					// This restarts for each tag, so the pick is the nearest qualifying object of
					// the last tag that has one.
					float minDistance = int.MaxValue;
					for (int j=0; j<Targets.Length;j++)
					{
						if (Targets[j])
						{
							Vector3 heading = (Targets[j].transform.position - camera.transform.position).normalized;
							float dotAim = Vector3.Dot(heading, camera.transform.forward);
							float distanceToTarget = Vector3.Distance(Targets[j].transform.position, transform.position);
							// With the defaults, a target 150 units away and 30 degrees off centre
							// (dot 0.87) qualifies, but one 250 units away does not.
							if (dotAim >= AimDirection && DistanceLock > distanceToTarget && minDistance>distanceToTarget )
							{
								minDistance = distanceToTarget;
								target = Targets[j];
							}
						}
					}
				}
			}
		}
		foreach (Transform weap in weapons)
		{
			weap.GetComponent<MyHeliWeaponLauncher>().Target = target;
		}
		if (target)
		{
			float distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
			Vector3 heading = (target.transform.position - camera.transform.position).normalized;
			float dotAim = Vector3.Dot(heading, camera.transform.forward);
			// These limits mirror the selection test, so a target that could not be picked is let
			// go.
			if (DistanceLock < distanceToTarget || dotAim <= AimDirection) 
			{
				Unlock();
			}
		}
		_width =Screen.width * 0.16f;
	}
	
	void OnGUI ()
	{
		if (camera)
		{
			if (tex)
			{
				
				float w = Screen.width/2 - _width/2.0f;
				float h = Screen.height/2 - _width/2.0f;
				pos.x = w; 
				pos.y = h;
				GUI.DrawTexture (new Rect(pos.x, pos.y, _width, _width), tex);
			}
		}
		
		if (Seeker)
		{
			if (target)
			{
				DrawTargetLockon(target.transform, true);
			}
		} 
	}
	
	
	private void DrawTargetLockon(Transform aimtarget, bool locked)
	{
		if (!ShowHUD) return;
		if (Camera.current)
		{
			// Targets more than 60 degrees off the current camera's forward, including those
			// behind it, get no marker.
			Vector3 heading = (aimtarget.position - Camera.current.camera.transform.position).normalized;
			float dotAim = Vector3.Dot(heading, Camera.current.camera.transform.forward);
			if (dotAim > 0.5f)
			{
				Vector3 tvScreen = Camera.current.camera.WorldToScreenPoint(aimtarget.transform.position);
				float distanceToTarget = Vector3.Distance(transform.position, aimtarget.transform.position);
				if (locked)
				{
					if (TargetLockedTexture)
					{
						
						// Screen points have their origin at the bottom left and GUI at the top
						// left, hence Screen.height minus y; the texture is centred on the point.
						GUI.DrawTexture(new Rect(tvScreen.x-TargetLockedTexture.width/2, Screen.height - tvScreen.y - TargetLockedTexture.height/2, TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
			
					}
					GUI.Label(new Rect(tvScreen.x+40, Screen.height - tvScreen.y, 200, 30), aimtarget.name+" "+Mathf.Floor(distanceToTarget)+"m.", guiStyle);
				}
				else
				{
					if (TargetLockOnTexture)
					{
						GUI.DrawTexture(new Rect(tvScreen.x-TargetLockOnTexture.width/2, Screen.height - tvScreen.y - TargetLockOnTexture.height/2, TargetLockOnTexture.width, TargetLockOnTexture.height), TargetLockOnTexture);
					}
				}
			}
		}
	}
	
	private void Unlock()
	{
		// With target cleared, the marker disappears at once and the weapons receive null on the
		// next Update.
		timetolockcount = Time.time; 
		target = null;
	}
	
}
