/*
 * Fires missiles from a launcher. When ammo remains and the cooldown has passed, each Shoot call
 * spends one round and moves to the next outlet in rotation. It then spawns a muzzle effect,
 * NumBullet spread-out missiles, an optional ejected shell and a gun sound. Update spins
 * TorqueObject with a decaying torque that each shot renews. Update also finishes a reload begun
 * by Reload and refills Ammo to AmmoMax. Start fills in Owner from the parent, and Shoot passes
 * Owner on to every spawned missile.
 */
using UnityEngine;

public class MyHeliWeaponLauncher : WeaponBase
{
    public float FireRate = 0.1f;
    public float Spread = 1.0f;
    public float ForceShoot = 8000;
    public int NumBullet = 1;
    public int Ammo = 10;
    public int AmmoMax = 10;
    public float ReloadTime = 1f;
    public Transform[] MissileOuter;
    public GameObject Missile;
    public bool InfinityAmmo = false;
    public GameObject Shell;
    public Transform[] ShellOuter;
    public GameObject Muzzle;
    public float ShellLifeTime = 4;
    public int ShellOutForce = 300;
    public float MuzzleLifeTime = 2f;
    public AudioClip[] SoundGun;
    public AudioClip SoundReloading;
    public AudioClip SoundReloaded;

    /// <summary>
    /// Earliest Time.time after which Shoot may fire again.
    /// </summary>
    private float nextFireTime = 0f;
    private Vector3 torqueTemp;
    private float reloadTimeTemp;
    [HideInInspector]
    public bool Reloading;
    [HideInInspector]
    public float ReloadingProcess = 0;
    /// <summary>
    /// Index of the outlet used by the last shot; it is advanced before use.
    /// </summary>
    private int currentOuter = 0;
    /// <summary>
    /// Resolved in Start to an existing AudioSource, or to a newly added one.
    /// </summary>
    private AudioSource audio;

    void Start()
    {
        if (!Owner)
        {
            Owner = transform.parent.gameObject;
        }

        if (!audio)
        {
            audio = GetComponent<AudioSource>();
            if (!audio)
            {
                audio = gameObject.AddComponent<AudioSource>();
            }
        }
    }

    void Update()
    {
        if (TorqueObject)
        {
            // torqueTemp is in degrees per second; lerping it toward zero by deltaTime shrinks it
            // about 1.7% per frame at 60 fps.
            TorqueObject.transform.Rotate(torqueTemp * Time.deltaTime);
            torqueTemp = Vector3.Lerp(torqueTemp, Vector3.zero, Time.deltaTime);
        }

        if (Reloading)
        {
            // Falls from 1 to 0 over the reload: with ReloadTime 1 started at 10.0, it reads 0.75
            // at 10.25.
            ReloadingProcess = (1 / ReloadTime) * (reloadTimeTemp + ReloadTime - Time.time);
            if (Time.time >= reloadTimeTemp + ReloadTime)
            {
                Reloading = false;
                if (SoundReloaded && audio){ audio.PlayOneShot(SoundReloaded);}
                Ammo = AmmoMax;
            }
        }
    }

    public void Shoot()
    {
		// Forcing Ammo to 1 lets the ammo check pass, and the decrement below leaves it at 0.
		if(InfinityAmmo){Ammo = 1;}
		
        // NOTE：发射 time.time = 当前时间
        if (Ammo > 0 && Time.time > nextFireTime)
        {
            // NOTE：记录下一次发射子弹时间
            nextFireTime = Time.time;

            // Each shot restarts the torque spin at full TorqueSpeedAxis.
            torqueTemp = TorqueSpeedAxis;
            Ammo--;

            // 取得自身位置，朝向前方
            Vector3 position = transform.position;
            Quaternion rotation = transform.rotation;

            #region 控制导弹发射位置
            // Update Outer Index
            if (MissileOuter.Length > 0)
            {
                // With three outlets, successive shots use indices 1, 2, 0, 1; the first shot
                // skips index 0.
                currentOuter++;
                if (currentOuter >= MissileOuter.Length)
                {
                    currentOuter = 0;
                }
                position = MissileOuter[currentOuter].position;
            }

            // Instantiate Muzzle
            // NOTE: 导弹发射后的烟雾
            if (Muzzle)
            {
                GameObject muzzle = (GameObject)Instantiate(Muzzle, position, rotation);
                // The muzzle is first parented to the launcher, then moved to the outlet so it
                // follows that outlet.
                muzzle.transform.parent = transform;
                Destroy(muzzle, MuzzleLifeTime);

                if (MissileOuter.Length > 0)
                {
                    muzzle.transform.parent = MissileOuter[currentOuter].transform;
                }
            }
            #endregion

            // Instantiate Bullet and Fire
            for (int i = 0; i < NumBullet; i++)
            {
                #region 发射导弹
                if (Missile)
                {
                    // NOTE:为了发射扇形导弹
                    Vector3 offset = new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), Random.Range(-Spread, Spread)) / 100;
                    Vector3 fwd = transform.forward + offset;
                    GameObject missile = (GameObject)Instantiate(Missile, position, rotation);

                    if (missile.GetComponent<DamageBase>())
                    {
                        missile.GetComponent<DamageBase>().Owner = Owner;
                    }

                    if (missile.GetComponent<WeaponBase>())
                    {
                        missile.GetComponent<WeaponBase>().Owner = Owner;
                        missile.GetComponent<WeaponBase>().Target = Target;
                    }

                    // The spawn uses the launcher rotation; the missile is aimed only here, along
                    // the spread direction.
                    missile.transform.forward = fwd;

                    if (RigidbodyProjectile && missile.rigidbody)
                    {
                        if (Owner != null && Owner.rigidbody)
                        {
                            // The missile starts with the owner's velocity before the launch force
                            // is added.
                            missile.rigidbody.velocity = Owner.rigidbody.velocity;
                        }
						//导弹飞行-施加力
						//NOTE:正前方向量*导弹施加的力=导弹向前飞行
                        missile.rigidbody.AddForce(fwd * ForceShoot);
                    }

                }
				#endregion
            }

			#region 发射子弹的弹壳
            // Instantiate Shell
            if (Shell)
            {
                Transform shellTransform = transform;

                if (ShellOuter.Length > 0)
                {
                    // Modulo lets ShellOuter be shorter than MissileOuter: currentOuter 2 with two
                    // shell outlets uses index 0.
                    shellTransform = ShellOuter[currentOuter % ShellOuter.Length];
                }

                GameObject clonedShell = (GameObject)Instantiate(Shell, shellTransform.position, UnityEngine.Random.rotation);
                Destroy(clonedShell, ShellLifeTime);

                if (clonedShell.rigidbody)
                {
                    clonedShell.rigidbody.AddForce(shellTransform.forward * ShellOutForce);
                }
            }
			#endregion

            if (SoundGun.Length > 0 && audio)
            {
                audio.PlayOneShot(SoundGun[UnityEngine.Random.Range(0, SoundGun.Length)]);
            }

            // nextFireTime was set to the shot time above, so a shot at 5.0 with FireRate 0.1
            // allows the next one only after 5.1.
            nextFireTime += FireRate;
        }
    }

    void Reload()
    {
        Reloading = true;
        // Update ends the reload once Time.time reaches this start time plus ReloadTime.
        reloadTimeTemp = Time.time;

        if (SoundReloading && audio) { audio.PlayOneShot(SoundReloading); }
    }
}
