/*
 * Drives a touch-controlled parking car in a Unity scene and runs the level around it. Each frame,
 * Update reads the gear button, spins and places the wheel meshes, counts down the timer and sets
 * engine pitch. Once the spline camera's duration has passed, it also turns touches on the
 * on-screen wheel and pedals into steer, motor and brake torque on four WheelColliders. Trigger
 * callbacks set four checkpoint flags, a crash flag and a pickup counter. OnGUI reads those flags
 * to draw the controls or the pause, time-up, crash or completion overlay, freeze time, award
 * stars and load scenes. A completed park also triggers a one-time interstitial ad and rating
 * prompt.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

/// <summary>
/// Needs a Rigidbody and an AudioSource on the same object, since Start and the audio calls use the
/// rigidbody and audio component shortcuts.
/// </summary>
public class CarMovement : MonoBehaviour {

    /// <summary>
    /// Screen size in pixels, cached in Start; every GUI rect and touch zone below is computed from
    /// these, so a resolution change after Start is not picked up.
    /// </summary>
    public int width;
    public int height;

    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public Transform wheelFLtrans;
    public Transform wheelFRtrans;
    public Transform wheelRLtrans;
    public Transform wheelRRtrans;
    /// <summary>
    /// Speed from the rear-left wheel's rpm, rounded to whole units in GasBreak; negative when
    /// rolling backward, and read by EngineSound and by the torque limits.
    /// </summary>
    public float curretSpeed;
    public float currentPitch;
    private float minSpeed = 0;
    public int[] gearRatio;
    public int gear;
    /// <summary>
    /// Starts at the Inspector value and drops by one for each whitebox-tagged trigger entered, as
    /// that object is destroyed.
    /// </summary>
    public int whitebox;

    public AudioClip btnClip;
    public AudioClip crashClip;
    public AudioClip timeClip;
    public AudioClip completeClip;


    public Texture pause;
    public GUISkin mySkin;
    public GUISkin tutorialSkin;

    public Texture myStar;
    public Texture blankStar;
    public Texture restart;
    public Texture next;
    public Texture levels;
    public Texture tick;
    public Texture timeIsUp;
    public Texture crash;
    /// <summary>
    /// Set while the car is inside the trigger tagged c1 to c4 and cleared on exit; the level
    /// counts as parked only in a frame where all four are true at once.
    /// </summary>
    private bool isC1OK = false;
    private bool isC2OK = false;
    private bool isC3OK = false;
    private bool isC4OK = false;
    /// <summary>
    /// Latched true by OnGUI when all four checkpoints hold; it stops the timer and lets the ad and
    /// rating prompt run once.
    /// </summary>
    private bool isParked = false;
    public float seconds;
    private float minutes;
    public int CurrentLevel = 1;
    public GUIText timerText;
    /// <summary>
    /// Seconds left, counted down by Timer from this Inspector value once isTimerStart is set; the
    /// value remaining at parking decides the stars.
    /// </summary>
    public float timer = 12;
    public bool isTimerStart = false;
    private bool isTimeOver = false;
    private bool isCrashed = false;
    /// <summary>
    /// Remaining-time thresholds for Stars; the three bands are distinct only when minStar &lt;
    /// midStar &lt; maxStar.
    /// </summary>
    public float maxStar;
    public float midStar;
    public float minStar;
    /// <summary>
    /// Stars sets exactly one of these when the level is completed, and OnGUI draws one, two or
    /// three filled stars from it.
    /// </summary>
    private bool starr_3;
    private bool starr_2;
    private bool starr_1;
    private bool setStars;
    public Texture cam_Gesture;
    /// <summary>
    /// True only on the first run on this device, via the PlayerPrefs key checked in Tutorial;
    /// while true a full-screen overlay is drawn.
    /// </summary>
    private bool tutorial;
    /// <summary>
    /// One-shot guards so each end-of-level clip plays once, even though OnGUI runs several times
    /// per frame.
    /// </summary>
    private bool crashSound = false;
    private bool timeSound = false;
    private bool completeSound = false;


    public Texture direksiyon;
    private bool direksiyondami=false;//dokunma var mı
    /// <summary>
    /// Wheel rotation in degrees, kept within -360..360 while dragging; Wheels divides it by 10 for
    /// the front steer angle, and OnGUI rotates the wheel texture by it.
    /// </summary>
    private double direksiyonaci;//açı
    /// <summary>
    /// Angle captured when a drag starts or enters a new quadrant; the drag offset is added to this
    /// base.
    /// </summary>
    private double deger=0;
    /// <summary>
    /// Touch position at the start of the current drag segment (ilkdokunma) and the latest position
    /// (dokunma), both in screen pixels with y counted up from the bottom.
    /// </summary>
    private double ilkdokunmax,ilkdokunmay,dokunmax,dokunmay;
    /// <summary>
    /// Mark which quadrant of the wheel the current drag segment started in; entering a different
    /// quadrant clears the others and re-bases the drag, so the angle does not jump.
    /// </summary>
    private bool ilkkeza = false;
    private bool ilkkezb = false;
    private bool ilkkezc = false;
    private bool ilkkezd = false;


    public Light light1;
    public Light light2;
    public Light camlight;
    /// <summary>
    /// True for the forward gear (shows vitesD) and false for reverse (shows vitesR); toggled by
    /// Gear and read by GasBreak to pick torque signs.
    /// </summary>
    private bool vites = true;
    public Texture vitesD;
    public Texture vitesR;
    public Texture vitesNE;
    public Texture gaz;
    public Texture fren;
    private bool hizdugme = false;
    private bool frendugme = false;
    private double hiz = 0;




    public Rect gazLoc = new Rect(Screen.width*6/7, Screen.height*3/4, Screen.width/7, Screen.height/4);
    public Rect vitesNELoc = new Rect(Screen.width*6/7, Screen.height/4, Screen.width/7, Screen.height/4);
    public Rect pauseLoc = new Rect(Screen.width-Screen.height/6,Screen.height/50,Screen.height/6, Screen.height/6);
    public Rect frenLoc = new Rect(Screen.width*9/14, Screen.height*3/4, Screen.width/6, Screen.height/4);
    public Rect strWheelLoc = new Rect(0, Screen.height/2, Screen.height/2, Screen.height/2);

    private float lowestSteerAtSpeed = 50f;

    private float lowspeedsteerangle = 30;

    private float highspeedsteerangle = 3;

    private float decelarationSpeed = 8f;

    /// <summary>
    /// Speed limit used both for the motor cut-off in GasBreak and for scaling engine pitch.
    /// </summary>
    private float topSpeed = 80f;

    private float maxReverseSpeed = 25f;

    private bool isPaused;


	/// <summary>
	/// Base torque; setTorques and setbrakeTorques multiply it, so a coefficient of 2 gives 20 on
	/// each wheel.
	/// </summary>
	private float maxTorque = 10;
    /// <summary>
    /// Set once the first delayed CamDelay finishes; from then on, steering and pedal input run in
    /// the same frame CamDelay is started.
    /// </summary>
    private bool isSplinePassed = false;

    /// <summary>
    /// Static so one ad instance is shared across scene loads; AdMobInterstitial destroys the
    /// previous instance before creating a new one.
    /// </summary>
    public static InterstitialAd interstitial;
    /// <summary>
    /// Each allows its post-parking action to happen once per scene load.
    /// </summary>
    private bool ad = true;
    private bool prompt = true;

	// Use this for initialization
	void Start () {


        // Lights start off and come on only while the brake zone is held.
        light1.light.intensity=0;
        light2.light.intensity=0;
        camlight.light.intensity =0;
        height = Screen.height;
        width = Screen.width;

        // Rating events are routed to analytics hits; OnDestroy removes the same handlers, so the
        // singleton keeps no reference to this component once it is destroyed.
        UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate += OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;
        UniRate.Instance.OnPromptedForRating += OnPromptedForRating;

        // Hides the banner owned by Menu during play.
        Menu.bannerView.Hide();

        Tutorial();
        
		// Puts the centre of mass at the body's local origin.
		rigidbody.centerOfMass = new Vector3(0, 0, 0);
		// End states freeze time by setting timeScale to 0, and that global value survives a scene
		// load, so it is restored here before the car can move.
		Time.timeScale = 1;
        // Matches the starting gear: vites is true, so the forward texture is shown.
        vitesNE = vitesD;
        starr_1 = false;
        starr_2 = false;
        starr_3 = false;
       
        AdMobInterstitial();
	}

    /// <summary>
    /// Creates a fresh interstitial for this scene and starts loading it; loading is asynchronous,
    /// so every later Show call checks IsLoaded first.
    /// </summary>
    private void AdMobInterstitial(){
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX"); 

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows the tutorial overlay only the first time any level starts on this device: the key is
    /// written immediately, so every later Start finds it and skips the overlay.
    /// </summary>
    private void Tutorial(){

      if(!PlayerPrefs.HasKey("tutorial")){
        PlayerPrefs.SetInt("tutorial", 1);
        tutorial=true;
      }else{
        tutorial=false;
      }
    }

    private void OnDestroy()
    {
        UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
        UniRate.Instance.OnUserDeclinedToRate -= OnUserDeclinedToRate;
        UniRate.Instance.OnUserWantReminderToRate -= OnUserWantReminderToRate;
        UniRate.Instance.OnPromptedForRating -= OnPromptedForRating;
    }

    /// <summary>
    /// Each of these rating callbacks sends one analytics event with category Button and its action
    /// name; OnPromptedForRating sends nothing.
    /// </summary>
    private void OnUserAttemptToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserAttemptToRate", null);
    }

    private void OnUserDeclinedToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserDeclinedToRate", null);
    }

    private void OnUserWantReminderToRate()
    {
        Analytics.gua.sendEventHit("Button", "UserWantReminderToRate", null);
    }

    private void OnPromptedForRating()
    {
    }

    /// <summary>
    /// Started every frame by Update. Until isSplinePassed is set, each started copy first waits
    /// SplineController._Duration seconds, so no steering or pedal input is read while the camera
    /// runs its spline; after that the wait is skipped and input is handled at once.
    /// </summary>
    private IEnumerator CamDelay(){
        if(!isSplinePassed){
        yield return new WaitForSeconds(SplineController._Duration);
        isSplinePassed = true;
        }
	    SteeringWheel();
		GasBreak();
    }

    // Update is called once per frame
    void Update()
    {

        // Update keeps running while timeScale is 0, so the gear button still toggles when paused;
        // Timer and the wheel spin use deltaTime and stand still.
        Gear();
        Wheels();
        StartCoroutine(CamDelay());
        Suspension();
        Timer();
        EngineSound();
     
        // Both checks do nothing until OnGUI latches isParked, and then each fires once.
        InterstitialAdShow();
        PromptRate();
    }

    private void InterstitialAdShow(){
        // The ad flag is cleared even if the interstitial had not finished loading, so there is
        // only one chance to show it per scene.
        if (isParked && ad){
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            ad = false;
        }
    }

    private void PromptRate()
    {
        if (isParked && prompt)
        {
            // UniRate decides whether a prompt is actually shown; the prompt flag ensures it is
            // asked only once.
            UniRate.Instance.ShouldPromptForRating();
            prompt = false;
        }
    }

    void Wheels()
    {
        // Front steer is a tenth of the wheel angle: a wheel turned fully to 360 gives 36 degrees,
        // and 27 gives 2.7.
        wheelFR.steerAngle = (float)direksiyonaci/10;
        wheelFL.steerAngle = (float)direksiyonaci/10;
        // Spins each wheel mesh by its rpm converted to degrees per frame: 60 rpm at deltaTime
        // 0.02 is 60/60*360*0.02 = 7.2 degrees.
        wheelFLtrans.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0f, 0f);
        wheelFRtrans.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0f, 0f);
        wheelRLtrans.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0f, 0f);
        wheelRRtrans.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0f, 0f);
        // Front meshes then get a yaw taken from the collider's steer angle less the mesh's z
        // angle, keeping their spin about x.
        wheelFLtrans.localEulerAngles = new Vector3( wheelFLtrans.localEulerAngles.x , wheelFL.steerAngle - wheelFLtrans.localEulerAngles.z, wheelFLtrans.localEulerAngles.z );
        wheelFRtrans.localEulerAngles = new Vector3( wheelFRtrans.localEulerAngles.x , wheelFR.steerAngle - wheelFRtrans.localEulerAngles.z, wheelFRtrans.localEulerAngles.z );
    }

    /// <summary>
    /// Places each wheel mesh where its collider's wheel sits. A ray is cast straight down from the
    /// collider, as long as radius plus suspension travel; a hit puts the mesh one radius above the
    /// contact point. With no hit, the mesh hangs at full suspension extension.
    /// </summary>
    void Suspension()
    {
        RaycastHit wheelHit;
        Vector3 wheelpos;

        if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out wheelHit, wheelFL.radius + wheelFL.suspensionDistance))
            wheelpos = wheelHit.point + wheelFL.transform.up * wheelFL.radius;
        else
            wheelpos = wheelFL.transform.position - wheelFL.transform.up * wheelFL.suspensionDistance;
        wheelFLtrans.position = wheelpos;


        if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out  wheelHit, wheelFR.radius + wheelFR.suspensionDistance))
            wheelpos = wheelHit.point + wheelFR.transform.up * wheelFR.radius;
        else
            wheelpos = wheelFR.transform.position - wheelFR.transform.up * wheelFR.suspensionDistance;
        wheelFRtrans.position = wheelpos;


        if (Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out  wheelHit, wheelRL.radius + wheelRL.suspensionDistance))
            wheelpos = wheelHit.point + wheelRL.transform.up * wheelRL.radius;
        else
            wheelpos = wheelRL.transform.position - wheelRL.transform.up * wheelRL.suspensionDistance;
        wheelRLtrans.position = wheelpos;


        if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out  wheelHit, wheelRR.radius + wheelRR.suspensionDistance))
            wheelpos = wheelHit.point + wheelRR.transform.up * wheelRR.radius;
        else
            wheelpos = wheelRR.transform.position - wheelRR.transform.up * wheelRR.suspensionDistance;
        wheelRRtrans.position = wheelpos;
    }

    void EngineSound()
    {
        // Pitch rises linearly from 1 at rest to 2 at topSpeed, so 40 gives 1.5; in reverse the
        // speed is negative, so -25 gives 0.6875.
        audio.pitch = curretSpeed / topSpeed + 1;
    }


    /// <summary>
    /// Unity calls this several times per frame, so one-time actions are guarded by flags. It draws
    /// the tutorial skin, completion overlay, drive buttons, pause overlay, pause button, time-up
    /// and crash overlays, and last the steering wheel.
    /// </summary>
    void OnGUI()
    {

        if (tutorial)
        {
          GUI.skin = tutorialSkin;

          GUI.Box(new Rect(0, 0, width, height), " ");
          if (GUI.Button(new Rect(height*3/5, width / 8, height / 2, height / 2), cam_Gesture))
          {
            // Tapping the gesture image dismisses the overlay for the rest of this scene.
            tutorial = false;
             }
        }
        else
        {
            GUI.skin = mySkin;
        }
        

        if (isC1OK && isC2OK && isC3OK && isC4OK)
        {
            // Parking completes only when all four checkpoint triggers hold together; isParked
            // then stays true even if a flag drops later, which keeps Timer stopped.
            isParked = true;

            if (!completeSound) {
                // Stops the engine loop and clears its clip, so the completion clip plays alone,
                // once.
                audio.Stop();
                audio.clip = null;
                audio.volume = 0.5f;
                audio.PlayOneShot(completeClip, 0.5f);
                completeSound = true;
            }

            GUI.Box(new Rect(0, 0, width

                , height), tick);
            // Freezing time stops physics and the countdown; it stays at 0 until a scene load runs
            // Start, which restores it.
            Time.timeScale = 0;

            // Completion and stars are written to the profile once, using the timer value frozen
            // at this moment.
            if (!setStars)
            {
                MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
                Stars();
                setStars = true;
            }
            if (GUI.Button(new Rect(width * 11 / 32, height * 30 / 40, width / 7, height / 5), restart))
            {
                Application.LoadLevel(Application.loadedLevelName);
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);

                MadLevelManager.MadLevel.ReloadCurrent();


            }
            if (GUI.Button(new Rect(width * 17 / 32, height * 30 / 40, width / 7, height / 5), next))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);
                // After the last level, the game-finished scene loads instead.
                if (MadLevelManager.MadLevel.HasNext(MadLevelManager.MadLevel.Type.Level)) {
                    MadLevelManager.MadLevel.LoadNext(MadLevelManager.MadLevel.Type.Level);
                }else
                {
                    MadLevelManager.MadLevel.LoadLevelByName("Game Finished");
                }
            }

            // Stars sets exactly one of the three flags, so only one row is drawn: three star
            // images side by side at 2/7, 3/7 and 4/7 of the width.
            if (starr_1) {
                GUI.Button(new Rect(width * 2 / 7, height * 7 / 14, width / 7, height / 5), myStar);
                GUI.Button(new Rect(width * 3 / 7, height * 7 / 14, width / 7, height / 5), blankStar);
                GUI.Button(new Rect(width * 4 / 7, height * 7 / 14, width / 7, height / 5), blankStar);
            }
            else if(starr_2)
            {
                GUI.Button(new Rect(width * 2 / 7, height * 7 / 14, width / 7, height / 5), myStar);
                GUI.Button(new Rect(width * 3 / 7, height * 7 / 14, width / 7, height / 5), myStar);
                GUI.Button(new Rect(width * 4 / 7, height * 7 / 14, width / 7, height / 5), blankStar);
            }
            else if (starr_3)
            {
                GUI.Button(new Rect(width * 2 / 7, height * 7 / 14, width / 7, height / 5), myStar);
                GUI.Button(new Rect(width * 3 / 7, height * 7 / 14, width / 7, height / 5), myStar);
                GUI.Button(new Rect(width * 4 / 7, height * 7 / 14, width / 7, height / 5), myStar);
            }

        }

        // These draws only show the controls. Gear and GasBreak read the touches from the same
        // screen areas, where touch y counts from the bottom: the gas rect at GUI y 3/4 height is
        // touch y below height/4.
        if (!isC1OK || !isC2OK || !isC3OK || !isC4OK)
        {
            if (!isPaused && !isTimeOver && !isCrashed) {
                GUI.Button(new Rect(width * 6 / 7, height * 3 / 4, width / 7, height / 4), gaz);

                GUI.Button(new Rect(width * 6 / 7, height / 4, width / 7, height / 4), vitesNE);

                GUI.Button(new Rect(width * 9 / 14, height * 3 / 4, width / 7, height / 4), fren);      
            }
        }
        // Time is already 0 from the pause button; the restart button reloads the scene, and Start
        // then resets timeScale.
        if (isPaused) {
            GUI.Box(new Rect(0, 0, width, height), string.Empty);
            if (GUI.Button(new Rect(width * 11 / 32, height * 13 / 40, width / 7, height / 5), restart))
            {
                Application.LoadLevel(Application.loadedLevelName);
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);
                MadLevelManager.MadLevel.ReloadCurrent();

            }
            if (GUI.Button(new Rect(width * 17 / 32, height * 13 / 40, width / 7, height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);
                MadLevelManager.MadLevel.LoadLevelByName("Level Select Scene");
                // Leaving for level select also shows the interstitial if it has finished loading.
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }
        }
        if (!isC1OK || !isC2OK || !isC3OK || !isC4OK)
        {
            // The same button pauses and resumes. Pausing stops the engine audio and time;
            // resuming restarts the audio and sets timeScale back to 1. It is hidden after
            // parking, so a completed level cannot be resumed.
            if (GUI.Button(new Rect(width - height / 6, height / 50, height / 6, height / 6), pause))
            {
                if (!isPaused)
                {
                    audio.Pause();
                    audio.PlayOneShot(btnClip, 1f);
                    Time.timeScale = 0;
                    isPaused = true;
                }
                else if (isPaused) {
                    audio.PlayOneShot(btnClip, 1f);
                    audio.Play();
                    Time.timeScale = 1;
                    isPaused = false;
                }

            }
        }

        // Timer sets isTimeOver and freezes time when the countdown reaches 0; this overlay plays
        // the time-up clip once and offers restart or level select.
        if(isTimeOver == true){
            GUI.Box(new Rect(0, 0, width, height), timeIsUp);
            if (!timeSound)
            {
                audio.Stop();
                audio.clip = null;
                audio.volume = 0.4f;
                audio.PlayOneShot(timeClip, 0.4f);
                timeSound = true;
            }
            if (GUI.Button(new Rect(width * 11 / 32, height * 13 / 40, width / 7, height / 5), restart))
            {
                isTimeOver = false;
                Time.timeScale = 1;
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);   
                MadLevelManager.MadLevel.ReloadCurrent();

            }

            if (GUI.Button(new Rect(width * 17 / 32, height * 13 / 40, width / 7, height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);
                MadLevelManager.MadLevel.LoadLevelByName("Level Select Scene");
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }
        }
        // A gate trigger sets isCrashed; while it stays set, time is frozen on every OnGUI call,
        // and the crash clip plays once.
        if (isCrashed == true)
        {
            if (!crashSound)
            {
                audio.Stop();
                audio.clip = null;
                audio.volume = 0.4f;
                audio.PlayOneShot(crashClip, 0.4f);
                crashSound = true;
            }

            GUI.Box(new Rect(0, 0, width, height), crash);
            Time.timeScale = 0;
            if (GUI.Button(new Rect(width * 11 / 32, height * 13 / 40, width / 7, height / 5), restart))
            {
                isTimeOver = false;
                Time.timeScale = 1;
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);

                MadLevelManager.MadLevel.ReloadCurrent();

            }

            if (GUI.Button(new Rect(width * 17 / 32, height * 13 / 40, width / 7, height / 5), levels))
            {
                audio.volume = 1;
                audio.PlayOneShot(btnClip, 1f);
                MadLevelManager.MadLevel.LoadLevelByName("Level Select Scene");
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
            }
        }

        // The wheel is drawn last because RotateAroundPivot changes GUI.matrix for everything
        // drawn after it in this call. The pivot (height/4, 3/4 height) is the centre of the wheel
        // rect, so the texture turns in place by direksiyonaci degrees.
        if (!isC1OK || !isC2OK || !isC3OK || !isC4OK) {
            if (!isPaused && !isTimeOver && !isCrashed) {
                GUIUtility.RotateAroundPivot((float)direksiyonaci, new Vector2(height / 4, height-height/4));
                GUI.DrawTexture(new Rect(0, height / 2, height / 2, height / 2), direksiyon);
            }
        }

    }

	/// <summary>
	/// Applies the same motor torque to all four wheels: coefficient 2 gives 20, -1.5 gives -15 for
	/// reverse, and 0 releases the throttle.
	/// </summary>
	void setTorques(float torqueCoef){
		wheelRR.motorTorque = maxTorque * torqueCoef;
		wheelRL.motorTorque = maxTorque * torqueCoef;
		wheelFR.motorTorque = maxTorque * torqueCoef;
		wheelFL.motorTorque = maxTorque * torqueCoef;
	}
	/// <summary>
	/// Same scaling for brake torque: 4 gives 40, 2.5 gives 25 and 1 gives 10.
	/// </summary>
	void setbrakeTorques(float torqueCoef){
		wheelRR.brakeTorque = maxTorque * torqueCoef;
		wheelRL.brakeTorque = maxTorque * torqueCoef;
		wheelFR.brakeTorque = maxTorque * torqueCoef;
		wheelFL.brakeTorque = maxTorque * torqueCoef;
	}
	
	/// <summary>
	/// Turns drags on the bottom-left wheel image into an angle. In touch coordinates the wheel
	/// spans x and y from 0 to height/2, split into four quadrants of side height/4. Each quadrant
	/// adds horizontal and vertical drag with signs chosen so that a clockwise circular motion
	/// always increases the angle.
	/// </summary>
	void SteeringWheel(){
	// With no finger on the wheel, the angle moves 4 degrees toward 0 per call and stops once
	// within ±3: 10 becomes 6, then 2.
	if (!direksiyondami) {
			if (direksiyonaci< -3) {
				direksiyonaci= direksiyonaci+4;
			}
			if (direksiyonaci> 3) {
				direksiyonaci= direksiyonaci-4;
			}
		}
		if (Input.touchCount != 0) {
			for(int i=0;i<Input.touchCount;i++) {
				var touch = Input.touches[i];
				// Only touches on the left half of the screen are considered, so a pedal finger on
				// the right does not affect steering.
				if(touch.position.x<width/2){
					// A new touch inside the wheel square marks the wheel as held and takes the
					// current angle as the base.
					if (touch.phase==TouchPhase.Began){ //Biragidi Dokunma 'İlk Dokunma'
						if(touch.position.x>0){
							if(touch.position.y<height/2){
								if (touch.position.x<height/2){
									if (touch.position.y>0){
									ilkdokunmax=touch.position.x ;
									ilkdokunmay=touch.position.y ;
										direksiyondami=true;
										deger = direksiyonaci;
									}
								}
							}
						}
					}
					if (touch.phase==TouchPhase.Moved){ //Basılı Tutuluyorsa Kadran 1
						if(touch.position.x>0){
							if(touch.position.y<height/2){
								if (touch.position.x<height/4){
									if (touch.position.y>height/4){
											if(!ilkkeza){
												ilkkezb=false;
												ilkkezc=false;
												ilkkezd=false;
												ilkdokunmax=touch.position.x ;
												ilkdokunmay=touch.position.y ;
												ilkkeza=true;
												deger= direksiyonaci ;
											}
											dokunmax=touch.position.x ;
											dokunmay=touch.position.y ;

											// Example with height 800 and no quadrant change: a
											// drag from (100,300) to (140,320) adds 40/800*360 +
											// 20/800*360 = 18 + 9 = 27 degrees to deger.
											direksiyonaci = (dokunmax-ilkdokunmax)/height*360 + (dokunmay-ilkdokunmay)/height*360 + deger;
										// The angle is clamped to one full turn each way, so the
										// front steer angle stays within ±36 degrees.
										if(direksiyonaci>360){
											direksiyonaci=360;
										}
										if(direksiyonaci<-360){
											direksiyonaci=-360;
										}
										// continue skips the other quadrant tests and the mark
										// reset below for this touch.
										continue;
									}
								}
							}
						}
						// Top-right quadrant: vertical motion is negated, so dragging right or
						// down increases the angle.
						if(touch.position.x>height/4){
							if(touch.position.y<height/2){
								if (touch.position.x<height/2){
									if (touch.position.y>height/4){
											if(!ilkkezb){
												ilkkeza=false;
												ilkkezc=false;
												ilkkezd=false;
												ilkdokunmax=touch.position.x ;
												ilkdokunmay=touch.position.y ;
												ilkkezb=true;
												deger= direksiyonaci ;
											}
											dokunmax=touch.position.x ;
											dokunmay=touch.position.y ;

											direksiyonaci = (dokunmax-ilkdokunmax)/height*360 + (dokunmay-ilkdokunmay)/height*-360 + deger;
										if(direksiyonaci>360){
											direksiyonaci=360;
										}
										if(direksiyonaci<-360){
											direksiyonaci=-360;
										}
										continue;
									}
								}
							}
						}
						// Bottom-left quadrant: horizontal motion is negated, so dragging left or
						// up increases the angle.
						if(touch.position.x>0){
							if(touch.position.y<height/4){
								if (touch.position.x<height/4){
									if (touch.position.y>0){
											if(!ilkkezc){
												ilkkeza=false;
												ilkkezb=false;
												ilkkezd=false;
												ilkdokunmax=touch.position.x ;
												ilkdokunmay=touch.position.y ;
												ilkkezc=true;
												deger= direksiyonaci ;
											}
											dokunmax=touch.position.x ;
											dokunmay=touch.position.y ;

											direksiyonaci = (dokunmax-ilkdokunmax)/height*-360 + (dokunmay-ilkdokunmay)/height*360 + deger;
										if(direksiyonaci>360){
											direksiyonaci=360;
										}
										if(direksiyonaci<-360){
											direksiyonaci=-360;
										}
										continue;
									}
								}
							}
						}
						// Bottom-right quadrant: both axes are negated, so dragging left or down
						// increases the angle.
						if(touch.position.x>height/4){
							if(touch.position.y<height/4){
								if (touch.position.x<height/2){
									if (touch.position.y>0){
											if(!ilkkezd){
												ilkkeza=false;
												ilkkezb=false;
												ilkkezc=false;
												ilkdokunmax=touch.position.x ;
												ilkdokunmay=touch.position.y ;
												ilkkezd=true;
												deger= direksiyonaci ;
											}
											dokunmax=touch.position.x ;
											dokunmay=touch.position.y ;

											direksiyonaci = (dokunmax-ilkdokunmax)/height*-360 + (dokunmay-ilkdokunmay)/height*-360 + deger;
										if(direksiyonaci>360){
											direksiyonaci=360;
										}
										if(direksiyonaci<-360){
											direksiyonaci=-360;
										}
										continue;
									}
								}
							}
						}
						// A moving touch outside every quadrant, including one exactly on a
						// boundary, clears all marks, so the next quadrant entered re-bases the
						// drag.
						ilkkeza=false;
						ilkkezb=false;
						ilkkezc=false;
						ilkkezd=false;
					}
					// Lifting any left-half touch releases the wheel and lets it re-centre.
					if (touch.phase == TouchPhase.Ended) {  // Birak Dokunma 'Basılı Tutmayı Bıraktığında'
						direksiyondami=false;
					}
				}
			}
		}
	}

    /// <summary>
    /// Each new touch on the gear area toggles forward and reverse and swaps the displayed texture.
    /// The area is the right seventh of the screen, between half and three quarters of the height
    /// measured from the bottom. Only Began touches count, so holding a finger there does not
    /// toggle repeatedly.
    /// </summary>
    void Gear()
    {

        foreach (Touch touch in Input.touches){ 

            if(touch.phase == TouchPhase.Began)
            {
                if (touch.position.x > width*6/7)
                {
                    if (touch.position.x < width)
                    {
                        if (touch.position.y > height/2)
                        {
                            if (touch.position.y<height*3/4)
                            {

                                if (vites)
                                {
                                    vites = false;
                                    vitesNE = vitesR;
                                              
                                }
                                else
                                {
                                    vites = true;
                                    vitesNE = vitesD;
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    void GasBreak(){

        // Linear speed from the rear-left wheel: 2*pi*radius times rpm, times 60 and divided by
        // 1000, is km/h when radius is in metres. Radius 0.4 at 500 rpm gives about 75.4, rounded
        // to 75.
        curretSpeed = 2 * Mathf.PI * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        curretSpeed = Mathf.Round(curretSpeed);

        foreach (Touch touch in Input.touches) { 

            // Only stationary touches apply the pedals, so a finger sliding on a pedal leaves the
            // last torque in place until it stops or lifts.
            if (touch.phase == TouchPhase.Stationary)
            {
                if (touch.position.y < height/4)
                {
                    if (vites)
                    {


                        // Forward gas gives torque 20 on each wheel while speed is between -27 and
                        // 78, and 0 otherwise, so the car coasts near topSpeed.
                        if (touch.position.x > width*6/7)
                        {
                            if (curretSpeed < topSpeed - 2 && curretSpeed > -maxReverseSpeed - 2)
                            {
                               
                                setTorques(2f);


                            }
                            else
                            {
                                setTorques(0);
                            }
                        }
                    }
                  
                        if (!vites)
                        {
                            // Reverse gas gives torque -15 while speed is strictly between -25 and
                            // 80.
                            if (touch.position.x > width*6/7)
                            {
                                if (curretSpeed < topSpeed && curretSpeed > -maxReverseSpeed)
                                {
                                    setTorques(-1.5f);


                                }
                                else
                                {
                                    setTorques(0);
                                }
                            }
                        }
                        if (vites)
                        {
                            // The brake zone spans 9/14 to 11/14 of the width. In forward gear, a
                            // car moving forward within the limits gets 40 brake torque; standing,
                            // rolling back or out of range gets 10.
                            if (touch.position.x > width*9/14)
                            {
                                if (touch.position.x < width*11/14)
                                {

                                    light1.light.intensity = 4;
                                    light2.light.intensity = 4;
                                    camlight.light.intensity = 4;

                                    if (curretSpeed < topSpeed || curretSpeed == topSpeed)
                                    {
                                        if (curretSpeed > -maxReverseSpeed || curretSpeed == -maxReverseSpeed)
                                        {    
                                            if (curretSpeed != 0 && curretSpeed > 0)
                                            {
                                                setbrakeTorques(4);
                                            }
                                            else
                                            {
                                                setbrakeTorques(1);
                                            }

                                        }
                                        else
                                        {
                                            setbrakeTorques(1);
                                        }

                                    }
                                    else
                                    {

                                        setbrakeTorques(1);

                                    }

                                }
                            }
                        }
                        if (!vites)
                        {
                            // In reverse, any nonzero speed within -25..80 gets 25, and a standing
                            // or out-of-range car gets 10.
                            if (touch.position.x > width*9/14)
                            {
                                if (touch.position.x < width*11/14)
                                {
                                    light1.light.intensity = 4;
                                    light2.light.intensity = 4;
                                    camlight.light.intensity = 4;

                                    if (curretSpeed < 0)
                                    {
                                        if (curretSpeed > -maxReverseSpeed || curretSpeed == -maxReverseSpeed)
                                        {

                                            setbrakeTorques(2.5f);

                                        }
                                        else
                                        {
                                            setbrakeTorques(1);
                                        }
                                    }
                                    else if (curretSpeed > 0)
                                    {
                                        if (curretSpeed < topSpeed || curretSpeed == topSpeed)
                                        {

                                            setbrakeTorques(2.5f);

                                        }
                                        else
                                        {
                                            setbrakeTorques(1);
                                        }
                                    }
                                    else
                                    {
                                        setbrakeTorques(1);

                                    }

                                }

                            }
                        }
                 
                   

                    // The countdown starts on the first stationary touch on the gas area, in
                    // either gear.
                    if (touch.position.x > width*6/7)
                    {
                        isTimerStart = true;

                    }

                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // Releases count anywhere below three quarters of the height in touch coordinates,
                // a wider area than the pedal zones, so lifting a finger that slid up off a pedal
                // still clears its torque.
                if (touch.position.y < height*3/4)
                {
                    if (touch.position.x > width*6/7)
                    {

                        setTorques(0);
                    }
                    if (touch.position.x > width*9/14)
                    {
                        if (touch.position.x < width*11/14)
                        {
                            // Releasing the brake turns the three lights off again.
                            light1.light.intensity = 0;
                            light2.light.intensity = 0;
                            camlight.light.intensity = 0;
                            setbrakeTorques(0);
                        }  
                    }

                }
            }
        }
    }
    /// <summary>
    /// Counts down only after the first gas press and until parking; deltaTime is 0 while timeScale
    /// is 0, so pausing holds the clock.
    /// </summary>
    void Timer()
    {

        if (!isParked && isTimerStart) {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
            // Example: 65.7 seconds left gives minutes 1.095 and seconds 5.7, shown as 1:05; at 0
            // it shows 0:00.
            seconds = timer % 60;
            minutes = timer / 60;
        

            if (seconds < 10f)
                timerText.text = Mathf.Floor(minutes) + ":0" + Mathf.Floor(seconds);
            else
                timerText.text = Mathf.Floor(minutes) + ":" + Mathf.Floor(seconds);
            // The value was clamped to exactly 0 above, so this equality test triggers time-up and
            // freezes the game.
            if(timer == 0){
                isTimeOver = true;
                Time.timeScale = 0; 
            }

        }
    }

    /// <summary>
    /// Grades the time remaining at completion and saves each earned star as a profile boolean for
    /// this level. With maxStar 12, midStar 8 and minStar 4: 9 left gives three stars, 6 gives two,
    /// 3 gives one. Any value outside the three bands, including 0 or anything at or above maxStar,
    /// reaches the final branch and also gives one star.
    /// </summary>
    void Stars(){
        
        
        if (midStar <= timer && timer < maxStar)
        {
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_3", true);
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
            starr_3 = true;
        }
        else if (minStar < timer && timer <= midStar)
        {
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
            starr_2 = true;
        }
        else if (0 < timer && timer <= minStar)
        {
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
            starr_1 = true;
        }
        else
        {
            MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
            starr_1 = true;
        }

        
    }
    void OnTriggerEnter(Collider col)
    {
        // A Hold trigger reloads the current level by name.
        if (col.gameObject.tag == "Hold")
        {
            MadLevelManager.MadLevel.LoadLevelByName(MadLevelManager.MadLevel.currentLevelName);
        }
        // Checkpoint flags are set here and cleared in OnTriggerExit, so they reflect which of the
        // four trigger areas the car currently overlaps.
        if (col.gameObject.tag == "c1")
        {

            isC1OK = true;

           
        }
        if (col.gameObject.tag == "c2")
        {
            isC2OK = true;

        }
        if (col.gameObject.tag == "c3")
        {

            isC3OK = true;

          
        }
        if (col.gameObject.tag == "c4")
        {

            isC4OK = true;
        }

        // Touching a gate ends the run through the crash overlay.
        if (col.gameObject.tag == "gate")
        {
            isCrashed = true;

        }

        // Each whitebox is destroyed on first contact, so it lowers the count only once.
        if (col.gameObject.tag == "whitebox")
        {
            Destroy(col.gameObject);
            whitebox--;
        }

    }

    /// <summary>
    /// Leaving a checkpoint area drops its flag, so all four must hold again in one frame before
    /// parking completes.
    /// </summary>
    void OnTriggerExit(Collider col)
    {

        if (col.gameObject.tag == "c1")
        {

            isC1OK = false;


        }
        if (col.gameObject.tag == "c2")
        {
            isC2OK = false;

        }
        if (col.gameObject.tag == "c3")
        {

            isC3OK = false;


        }
        if (col.gameObject.tag == "c4")
        {

            isC4OK = false;
        }


    }
}
