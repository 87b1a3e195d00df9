/*
 * A first-person gun whose behaviour is driven by an integer state machine in Update: 0 ready, 1
 * cooling down after a shot, 2 playing the bolt animation to chamber a round, 3 waiting to reload,
 * 4 reloading. Shoot spawns bullets from the camera centre, spends the chambered round AmmoIn and
 * usually moves to cooldown, after which state 0 chambers from Clip or asks for a reload when Clip
 * is empty. FixedUpdate sways the gun from the FPSController's speed and rotation and fades the
 * time scale, which CheckSlowMotion slows while a single enemy is left. Zoom and ZoomDelta choose
 * a field of view from ZoomFOVLists that Update eases toward, and OnGUI draws the crosshair or the
 * zoom overlay.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Gun : MonoBehaviour {
    public GameObject Bullets;
    public GameObject Shell;
    public Transform ShellSpawn;
    public Transform BulletPosition;
    public GameObject Flash;
    /// <summary>
    /// Frames left to show the muzzle flash: Shoot sets it to 1 and Update counts it down, hiding
    /// the flash once it reaches 0.
    /// </summary>
    int timeFlash;

    public Camera NormalCamera;
    /// <summary>
    /// Field-of-view values picked by IndexZoom; ZoomDelta keeps the index inside the list and
    /// SetActive resets it to 0.
    /// </summary>
    public float[] ZoomFOVLists;
    public int IndexZoom;

    public Texture2D CrosshairImg;
    public Texture2D CrosshairZoom;

    public AudioClip SoundGunFire;
    public AudioClip SoundBoltEnd;
    public AudioClip SoundBoltStart;
    public AudioClip SoundReloadStart;
    public AudioClip SoundReloadEnd;
    public AudioClip SoundOutOfAmonation;
    public bool Zooming = false;

    
    /// <summary>
    /// Set once a shell has been ejected during the current bolt cycle in state 2, so only one
    /// shell spawns per cycle; Shoot clears it.
    /// </summary>
    bool boltout;
    /// <summary>
    /// Time of the last shot or out-of-ammo click; Shoot only acts once FireRate seconds have
    /// passed since it.
    /// </summary>
    float timefire;
    /// <summary>
    /// 0 ready, 1 cooldown, 2 bolt, 3 waiting to reload, 4 reloading.
    /// </summary>
    int gunState = 0;

    AudioSource audiosource;

    [HideInInspector]
    public float fovTemp;
    /// <summary>
    /// Time of the last shot; state 1 returns to 0 once CooldownTime has passed since it.
    /// </summary>
    float cooldowntime;
    /// <summary>
    /// Rest rotation and position captured in Awake, used as the base for sway and for the lowered
    /// pose.
    /// </summary>
    Quaternion rotationTemp;
    Vector3 positionTemp;
    [HideInInspector]
    public FPSController FPSmotor;


    public bool Active = true;
    public float LifeTimeBullet = 5;
    public int FlashSize = 4;
    public float FireRate = 0.2f;
    public float KickPower = 10;
    public float CooldownTime = 0.8f;
    public float BoltTime = 0.35f;
    public bool HideGunWhileZooming = true;
    public float MouseSensitive = 1;
    public bool InfinityAmmo = true;

    [Tooltip("Total bullets fire in single shoot")]
    public int totalBulletsFireInSingleShoot=1;
    private int BulletNum = 1;

    [Tooltip("Current bullents in magazine")]
    public int currentBulletsInMagazine=30;
    /// <summary>
    /// Rounds in the magazine, not counting the chambered round held in AmmoIn.
    /// </summary>
    [HideInInspector]
    public int Clip = 30;
    [Tooltip("Total space for bullets in single magazine")]
    public int maximumBulletsInMagazine=30;
    private int ClipSize = 30;
    /// <summary>
    /// The chambered round: Shoot needs it above 0, and state 0 refills it from Clip through the
    /// bolt animation when it drops to 0.
    /// </summary>
    [Tooltip("Should be 0 or 1, 0 if want to load magazine at start")]
    public int AmmoIn = 1;
    [Tooltip("Total bullets")]
    public int AmmoPackMax = 90;
    /// <summary>
    /// Reserve rounds; reloading draws from it unless InfinityAmmo is set.
    /// </summary>
    [HideInInspector]
    public int AmmoPack = 90;
    public bool SemiAuto = false;

    /// <summary>
    /// Recomputed from the current zoom level in Update while zooming.
    /// </summary>
    float MouseSensitiveZoom = 0.5f;

    public string IdlePose = "Idle";
    public string ShootPose = "Shoot";
    public string ReloadPose = "Reload";
    public string BoltPose = "Bolt";
    public string AutOfAmonationPose = "Idle";

    bool slowMotion;

    void Start()
    {
        // Keeps the clips advancing when the gun is not visible, since the state machine waits on
        // their normalizedTime and IsPlaying.
        animation.cullingType = AnimationCullingType.AlwaysAnimate;
        FPSmotor = transform.root.GetComponentInChildren<FPSController>();
        Zooming = false;

        if (audio)
        {
            audiosource = audio;
        }
        if (NormalCamera)
        {
            fovTemp = NormalCamera.fieldOfView;
        }
        // Clamps AmmoIn to at most one chambered round.
        if (AmmoIn > 1)
        {
            AmmoIn = 1;
        }
    }

    /// <summary>
    /// Runs before Start, turning the inspector values into runtime counters and placing the gun
    /// one unit below its rest pose so FixedUpdate lerps it up into view.
    /// </summary>
    void Awake()
    {
        BulletNum = totalBulletsFireInSingleShoot;
        Clip = currentBulletsInMagazine;
        ClipSize = maximumBulletsInMagazine;
        AmmoPack = AmmoPackMax;
        rotationTemp = transform.localRotation;
        positionTemp = transform.localPosition;
        transform.localPosition = positionTemp - Vector3.up;
    }

    /// <summary>
    /// Shows or hides the gun, cancels zoom and drops it one unit again so it slides back in on the
    /// next activation.
    /// </summary>
    public void SetActive(bool active)
    {
        Active = active;
        gameObject.SetActive(active);
        this.Zooming = false;
        IndexZoom = 0;
        transform.localPosition = positionTemp - Vector3.up;
        if(NormalCamera){
        	NormalCamera.fieldOfView = fovTemp;
        }
    }

    void FixedUpdate()
    {
        if (!FPSmotor || !Active)
        {
            return;
        }
        if (slowMotion)
        {
            SlowMotion();
        }
        else
        {
            vp_TimeUtility.FadeTimeScale(1, 0.05f);
        }
        // Half the controller speed, clamped to 0..10, picks a sway band: above 2 fast, below 1
        // nearly still, otherwise walking. A speed of 3 gives 1.5, so mult 1 and amplitude 0.1.
        float magVelo = FPSmotor.motor.controller.velocity.magnitude * 0.5f;
        magVelo = Mathf.Clamp(magVelo, 0, 10);

        float mult = 0;
        float milX = 0.1f;
        float milY = 0.1f;
       

        if (magVelo > 2)
        {
            mult = 1.4f;
            milX = 0.2f;
            milY = 0.2f;
            
        }
        else if (magVelo < 1)
        {
            // With mult 0 the cosine is 1 and the sine 0, so the gun rests at a fixed offset:
            // swayX = 0.3 * 0.05 = 0.015 and swayY = 0.
            mult = 0;
            milX = 0.05f;
            milY = 0.05f;
            
        }
        else
        {
            mult = 1;
            milX = 0.1f;
            milY = 0.1f;
            
        }
        float swayX = Mathf.Cos(Time.time * 10 * mult) * 0.3f * milX;
        float swayY = Mathf.Sin(Time.time * 5 * mult) * 0.2f * milY;

        // swayY goes on the x axis and swayX on the y axis; the lerp closes part of the gap each
        // physics step.
        transform.localPosition = Vector3.Lerp(transform.localPosition, positionTemp + new Vector3(swayY, swayX, 0), Time.fixedDeltaTime * 4);
        // The rotation follows the controller's rotationDif and rolls by seven degrees per unit of
        // sideways direction.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotationTemp.eulerAngles.x + FPSmotor.rotationDif.x, rotationTemp.eulerAngles.y + FPSmotor.rotationDif.y, rotationTemp.eulerAngles.z + FPSmotor.direction.x * 7), Time.fixedDeltaTime * 3);
    }

    void Update()
    {
        // Hides the gun model while zooming when HideGunWhileZooming is set.
        if (HideGunWhileZooming && FPSmotor && NormalCamera.enabled)
        {
        	FPSmotor.HideGun(!Zooming);
        }
        

        if (!animation || !Active)
        {
        	return;
        }

        if (Flash)
        {
            if (timeFlash > 0)
            {
                --timeFlash;
            }
            else
            {
                Flash.renderer.enabled = false;
                if(Flash.light){
                	Flash.light.enabled = false;
                }
                
            }
        }
        //-------------------------------
        switch (gunState)
        {
            case 0:
                {
                    // The chamber is empty: chamber from the magazine with a bolt animation, or go
                    // to state 3 if the magazine is also empty. AmmoIn is only restored when state
                    // 2 finishes.
                    if (AmmoIn <= 0)
                    {
                       
                        //start new Magazine
                        if (Clip > 0)
                        {
                            animation.clip = animation[BoltPose].clip;
                            animation.CrossFade(BoltPose, 0.5f, PlayMode.StopSameLayer);
                            gunState = 2;

                            if (FPSmotor && Zooming)
                            {
                                FPSmotor.CameraForceRotation(new Vector3(0, 0, 20));
                                FPSmotor.Stun(0.2f);
                            }
                            
                            if (SoundBoltStart && audiosource != null)
                            {
                            	audiosource.PlayOneShot(SoundBoltStart);
                            }
                            Clip -= 1;
                        }
                        else
                        {
                            gunState = 3;
                        }
                    }
                    break;
                }


            case 1:
                {
                    if (Time.time >= cooldowntime + CooldownTime)
                    {
                        gunState = 0;
                    }
                    break;
                }


            case 2:
                {
                    animation.Play();
                    // The shell is ejected once the bolt clip passes the BoltTime fraction, or at
                    // once if the clip has stopped.
                    if (animation[BoltPose].normalizedTime > BoltTime || !animation.IsPlaying(BoltPose))
                    {
                        if (Shell && ShellSpawn && !boltout)
                        {
                            GameObject shell = Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation) as GameObject;
                            shell.rigidbody.AddForce(ShellSpawn.transform.right * 2f);
                            shell.rigidbody.AddTorque(Random.rotation.eulerAngles * 10);
                            Destroy(shell, 5);
                            boltout = true;
                            if (FPSmotor && Zooming)
                            {
                                FPSmotor.CameraForceRotation(new Vector3(0, 0, -5));
                                FPSmotor.Stun(0.1f);
                            }
                        }
                    }
                    // The bolt counts as done at 90 percent of the clip, which chambers the round
                    // and returns to ready.
                    if (animation[BoltPose].normalizedTime > 0.9f || !animation.IsPlaying(BoltPose))
                    {
                        gunState = 0;
                        AmmoIn = 1;
                        animation.CrossFade(IdlePose);
                        if (SoundBoltEnd && audiosource != null)
                        {
                            audiosource.PlayOneShot(SoundBoltEnd);
                        }
                    }
                    break;
                }
            case 3:
                {
                    // Stays in state 3 until a reload clip exists and reserve ammo is left;
                    // starting the reload also ends zoom.
                    if (animation[ReloadPose] && AmmoPack > 0)
                    {
                        animation.clip = animation[ReloadPose].clip;
                        animation.CrossFade(ReloadPose, 0.5f, PlayMode.StopSameLayer);
                        gunState = 4;
                        Zooming = false;
                        if (SoundReloadStart && audiosource != null)
                        {
                            audiosource.PlayOneShot(SoundReloadStart);
                        }

                    }
                    break;
                }

            case 4:
                {
                    if (animation[ReloadPose])
                    {
                        // The reload counts as done at half of the clip, or when the clip stops.
                        if (animation[ReloadPose].normalizedTime > 0.5f || !animation.IsPlaying(ReloadPose))
                        {
                            gunState = 0;
                            if (InfinityAmmo)
                            {
                                Clip = ClipSize;
                            }
                            else
                            {
                                // The rounds left in Clip stay. With ClipSize 30, Clip 5 and AmmoPack 20:
                                // Clip = 25 and AmmoPack = 0. InfinityAmmo refills without touching AmmoPack.
                                if (AmmoPack >= ClipSize - Clip)
                                {
                                    AmmoPack -= ClipSize - Clip;
                                    Clip = ClipSize;
                                }
                                else
                                {
                                    Clip += AmmoPack;
                                    AmmoPack = 0;
                                }
                            }
                            // With no rounds loaded the idle pose and sound are skipped; state 0
                            // then sees the empty magazine and returns to state 3.
                            if (Clip > 0)
                            {
                                animation.CrossFade(IdlePose);
                                if (SoundReloadEnd && audiosource != null)
                                {
                                    audiosource.PlayOneShot(SoundReloadEnd);
                                }
                            }
                        }
                    }
                    break;
                }
        }









        if (FPSmotor)
        {
            if (Zooming)
            {
                FPSmotor.sensitivityXMult = MouseSensitiveZoom;
                FPSmotor.sensitivityYMult = MouseSensitiveZoom;
                FPSmotor.Noise = true;
            }
            else
            {
                FPSmotor.sensitivityXMult = MouseSensitive;
                FPSmotor.sensitivityYMult = MouseSensitive;
                FPSmotor.Noise = false;
            }
        }

        

        if (Zooming)
        {
            if (ZoomFOVLists.Length > 0)
            {
               
                // Sensitivity scales with the zoom field of view: MouseSensitive 1 at 20 degrees
                // gives 1 * 0.16 / 10 * 20 = 0.32. The value reaches FPSmotor on the next frame,
                // since it is assigned above.
                MouseSensitiveZoom = MouseSensitive * 0.16f / 10 * ZoomFOVLists[IndexZoom];
                // Each frame moves a tenth of the remaining gap, so going from 60 toward 20 first
                // gives 56, then 52.4; the speed depends on frame rate.
                NormalCamera.fieldOfView += (ZoomFOVLists[IndexZoom] - NormalCamera.fieldOfView) / 10f;
            }
        }
        else
        {
            NormalCamera.fieldOfView += (fovTemp - NormalCamera.fieldOfView) / 10f;
        }
        // Pitch follows the time scale with a floor of 0.5, so the 0.15 slow-motion scale plays
        // sounds at pitch 0.5.
        if (audiosource != null)
        {
            audiosource.pitch = Time.timeScale;
            if (audiosource.pitch < 0.5f)
            {
                audiosource.pitch = 0.5f;
            }
        }
    }

    /// <summary>
    /// Steps the zoom index up for a positive argument and down otherwise, kept within 0 and the
    /// last index. With an empty list it never moves up.
    /// </summary>
    public void ZoomDelta(int plus)
    {
        if (!Active)
        {
            return;
        }
        if (plus > 0)
        {
            if (IndexZoom < ZoomFOVLists.Length - 1)
            {
                IndexZoom++;
            }
        }
        else
        {
            if (IndexZoom > 0)
            {
                IndexZoom--;
            }
        }

    }

    /// <summary>
    /// Only asks for a reload from the ready state; state 3 then starts it when reserve ammo
    /// exists.
    /// </summary>
    public void Reload()
    {
        if (gunState == 0)
        {
            gunState = 3;
        }
    }

    public void Zoom()
    {
        Zooming = !Zooming;
    }

    /// <summary>
    /// Fires only when FireRate seconds have passed, the gun is ready and a round is chambered;
    /// FireRate 0.2 allows at most five shots a second.
    /// </summary>
    public void Shoot()
    {
        if (!Active)
        {
            return;
        }
        if (timefire + FireRate < Time.time)
        {
            if (gunState == 0)
            {
                if (AmmoIn > 0)
                {
                    if(FPSmotor){
                    	FPSmotor.Stun(KickPower);
                	}
                    
                    // The fire sound is skipped while the source is already playing anything.
                    if (SoundGunFire && audiosource != null && !audiosource.isPlaying)
                    {
                        audiosource.pitch = Time.timeScale;
                        audiosource.PlayOneShot(SoundGunFire);
                    }

                    CheckSlowMotion();

                    // The first bullet spawns exactly at the screen centre; each extra one is
                    // moved along one random axis by -0.3 to 0.4, chosen by the int overload of
                    // Random.Range, which returns 0, 1 or 2.
                    for (int i = 0; i < BulletNum; ++i)
                    {
                        if (Bullets)
                        {
                            // The spawn point is the screen centre, under the crosshair, on the near plane.
                            // Its direction comes from the camera's forward vector.
                            Vector3 bulletPosition = NormalCamera.ScreenToWorldPoint(new Vector3(Screen.width/2f,Screen.height/2f,NormalCamera.nearClipPlane));
                            if (i != 0)
                            {
                                switch (UnityEngine.Random.Range(0, 3))
                                {
                                    case 0:
                                        bulletPosition.x = bulletPosition.x + UnityEngine.Random.Range(-0.3f, 0.4f);
                                        break;
                                    case 1:
                                        bulletPosition.y = bulletPosition.y + UnityEngine.Random.Range(-0.3f, 0.4f);
                                        break;
                                    case 2:
                                        bulletPosition.z = bulletPosition.z + UnityEngine.Random.Range(-0.3f, 0.4f);
                                        break;
                                    default:
                                        //do nothing
                                        break;
                                }
                            }

                            
                            GameObject bullet = Instantiate(Bullets, bulletPosition, NormalCamera.gameObject.transform.rotation) as GameObject;
                            // The forward vector is set again after spawning so every bullet
                            // points along the camera's view.
                            bullet.transform.forward = NormalCamera.transform.forward;
                            //Add some destruction timer
                            Destroy(bullet, LifeTimeBullet);


                        }
                        // Set for each bullet, so the flash is resized and rotated once per pellet
                        // and the last values stay.
                        timeFlash = 1;
                        if (Flash)
                        {
                            Flash.renderer.enabled = true;
                            if(Flash.light){
                            	Flash.light.enabled = true;
                            }
                            
                            Vector3 transfScale = Flash.transform.localScale;
                            // Integer division and an int Random.Range: FlashSize 4 gives 2 or 3,
                            // so x is 0.02 or 0.03, and y and z take the same size.
                            transfScale.x = Random.Range(FlashSize / 2, FlashSize) / 100f;
                            transfScale.y = transfScale.x;
                            transfScale.z = transfScale.x;
                            Flash.transform.localScale = transfScale;
                            Flash.transform.Rotate(Vector3.forward, Random.Range(0, 360));
                        }
                    }
                    // Cleared so the next bolt cycle ejects a shell again.
                    boltout = false;
                    animation.Stop();
                    animation.Play(ShootPose, PlayMode.StopSameLayer);
                    timefire = Time.time;
                    cooldowntime = Time.time;
                    // A bolt-action shot empties the chamber and enters cooldown, so state 0 plays
                    // the bolt before the next shot. Semi-auto ejects the shell now and chambers
                    // straight from Clip; when Clip is empty it empties the chamber and cools
                    // down, and state 0 then asks for a reload.
                    if (!SemiAuto)
                    {
                        gunState = 1;
                        AmmoIn -= 1;
                    }
                    else
                    {
                        if (Shell && ShellSpawn)
                        {
                            GameObject shell = Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation) as GameObject;
                            shell.rigidbody.AddForce(ShellSpawn.transform.right * 2f);
                            shell.rigidbody.AddTorque(Random.rotation.eulerAngles * 10);
                            Destroy(shell, 5f);
                        }
                        if (Clip > 0)
                        {
                            AmmoIn = 1;
                            Clip -= 1;
                        }
                        else
                        {
                            AmmoIn -= 1;
                            gunState = 1;
                        }
                    }

                }
            }
            else if (AmmoPack <= 0 && Clip <= 0)
            {
                if (SoundOutOfAmonation)
                {
                    timefire = Time.time;
                    animation.Play(AutOfAmonationPose, PlayMode.StopSameLayer);
                    audiosource.PlayOneShot(SoundOutOfAmonation);
                }
            }

        }

    }

    void StopSlowMotion()
    {
        slowMotion = false;
    }

    /// <summary>
    /// Draws at depth 2. Unzoomed it centres the crosshair at 80 percent opacity, hidden while
    /// paused; zoomed it stretches the zoom overlay over the whole screen.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = 2;
        if (!Active)
        {
            return;
        }

        if (NormalCamera.enabled)
        {
            if (!Zooming)
            {
                if (CrosshairImg && !Global.isPause)
                {
                    GUI.color = new Color(1, 1, 1, 0.8f);
                    GUI.DrawTexture(new Rect(Screen.width * 0.5f - CrosshairImg.width * 0.5f, Screen.height * 0.5f - CrosshairImg.height * 0.5f, CrosshairImg.width, CrosshairImg.height), CrosshairImg);
                    GUI.color = Color.white;
                }
            }
            else
            {
                if (CrosshairZoom)
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width, Screen.height), CrosshairZoom);
                }
            }
        }
        
    }
    /// <summary>
    /// Fades the time scale toward 0.15; FixedUpdate calls it each step while slowMotion is set and
    /// otherwise fades back to 1.
    /// </summary>
    void SlowMotion()
    {
        vp_TimeUtility.FadeTimeScale(0.15f, 0.1f);
    }

    /// <summary>
    /// Checks the slow motion.
    /// </summary>
    void CheckSlowMotion()
    {
        // Only when three or fewer objects are tagged Enemy and exactly one of them has a Status
        // with hp above 0 does the shot start slow motion. CancelInvoke restarts the 0.4 second
        // timer, so each such shot extends it; Invoke counts scaled time, so it lasts longer in
        // real time while the scale is low.
        GameObject[] enemies=GameObject.FindGameObjectsWithTag("Enemy");
        
        if(enemies.Length<=3){
        	int aliveEnemies=0;
            for (int i = 0; i < enemies.Length; i++)
            {
                Status stats = enemies[i].GetComponent<Status>();
                if(stats && stats.hp>0)
                	aliveEnemies++;
            }
            if(aliveEnemies==1){
                //cance any on going slow motion mode
                CancelInvoke("StopSlowMotion");

                slowMotion = true;
                //level shouldn't be in slow motion for more time
                Invoke("StopSlowMotion", 0.4f);
            }
        }
        
 	}

}
