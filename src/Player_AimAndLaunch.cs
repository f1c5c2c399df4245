using UnityEngine;

/// <summary>
/// Turns a drag between the two grabbing arms into a launch: a target joint pulls the player back
/// toward the pointer, and release sets the velocity from how far back the player was pulled.
/// </summary>
public class Player_AimAndLaunch : MonoBehaviour {

	private const int NUM_TRAJECTORY_DOTS = 20;

	// Other scripts
	private Player_ArmsController arms;	// handles the 2 "arms" that grab things

	// the player
	private Rigidbody2D playerRb;
	
	// points in space
	private Vector2 aimCenter; 	// The center of the where the player is aiming
	
	// aiming joint
	private TargetJoint2D playerAimTarget;
	
	// materials/sprites
	public Material aimMaterial;
	
	// other stuff
	private GameObject mojiGlow;

	// sounds
	public AudioClip aimBackSound;
	public	AudioClip launchSound;

	// launching curve
	public AnimationCurve m_launchCurve = AnimationCurve.Linear(0, 0, 1, 1);

	// launching path
	private GameObject[] trajectoryDots = new GameObject[NUM_TRAJECTORY_DOTS];

	// dead zone for when trying to aim really fast, or when the Arms are just released
	private float aimDeadZone = 0.75f;

	/// <summary>
	/// Set by the input handler and consumed in Update, so aiming only begins on a frame where both
	/// arms still hold.
	/// </summary>
	private bool startAiming { get; set; } 	// variable that becomes TRUE whenever the player attempts to swipe to start the launch, but the arms havent been released yet

	public bool isAiming { get; set; }		// variable that denotes whether the player is currently taking aim or not

	// Use this for initialization
	void Start () {
		// initialize scripts
		arms = GetComponent<Player_ArmsController>();

		// initialize components
		playerRb = Game_Utils.GetPlayer().GetComponent<Rigidbody2D>();

		// add aiming target joint
		playerAimTarget = gameObject.AddComponent<TargetJoint2D>();
		playerAimTarget.autoConfigureTarget = false;
		// A stiff joint frequency keeps the player close behind the pointer while pulling back.
		playerAimTarget.frequency = 10;
		playerAimTarget.anchor = Vector2.zero;
		playerAimTarget.enabled = false;

		// other stuff
		mojiGlow = GameObject.Find(Game_Constants.MOJI_GLOW_NAME);

		// create starting dots
		for (int i = 0; i < NUM_TRAJECTORY_DOTS; i++) {
			// The dots are created once and then reused by toggling them, rather than spawned each
			// frame.
			trajectoryDots[i] = Instantiate(Resources.Load(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME)) as GameObject;
			trajectoryDots[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// only continue if both mitts are attatched to toys
		if (!arms.AreBothArmsGrabbing()) {
			// With fewer than two arms holding there is nothing to pull against, so aiming and
			// release are both ignored.
			return;
		}

		// if should start aiming
		if (startAiming) {
			InitiateAim();
			startAiming = false;	// stop trying to aim when aiming has been initiated
		}

		// if currently AIMING
		if (isAiming) {
			// make the "moji" appear
			mojiGlow.SetActive(true);

			// update the aiming vector
			UpdateAimPosition();

			// update the trajectory visualization
			DrawAimingTrajectory();
		}

		// Release is ignored for half a second after a grab, so the release of the click that
		// caused the grab does not launch at once.
		if (arms.TimeSinceLastGrab() < Game_Constants.GRAB_TO_AIM_COOLDOWN_SECONDS) {
			return;
		}

		// if the user has released the mouse/finger (as long as it isnt too early)
		if (SystemInfo.deviceType == DeviceType.Desktop) {
			// A release is caught both by the button no longer being held and by the release
			// event, so a launch still happens if the up event lands on a frame that was skipped.
			if (isAiming && !Input.GetMouseButton(0)) {
				InitiateLaunch();
			} else if (Input.GetMouseButtonUp(0)) {
				InitiateLaunch();
			}
		} else {
			if (isAiming && Input.touchCount == 0) {
				InitiateLaunch();
			} else if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
					InitiateLaunch();
				}
			}
		}
	}

	void FixedUpdate() {
		// despawn trajectory points
		if (!isAiming) {
			for (int i = 0; i < NUM_TRAJECTORY_DOTS; i++) {
				Vector2 dotPos = trajectoryDots[i].transform.position;
				// Dots within 0.5 units are hidden as the player passes through them in flight.
				if ((dotPos - Game_Utils.GetPlayerWorldPosition()).magnitude < 0.5f) {
					trajectoryDots[i].SetActive(false);
				}
			}
		}
	}

	public void HandleInputBeganEvent(Vector2 inputEventWorldPos) {
		if (arms.AreBothArmsGrabbing() && IsUserInputWithinPlayerTouchToAimRange(inputEventWorldPos)) {
			startAiming = true;
		}
	}

	public bool IsUserInputWithinPlayerTouchToAimRange(Vector2 userInput) {
		float dist;
		dist = (userInput - Game_Utils.GetPlayerWorldPosition()).magnitude;

		// Aiming starts only when the press lands within 1 unit of the player, the same radius the
		// gizmo draws.
		return dist < Game_Constants.PLAYER_TOUCH_TO_AIM_RADIUS;
	}

	private void InitiateAim() 
	{
		// play Aim Back sound
		if (Game_Utils.GetSoundEffectAudioSource() && aimBackSound) {
			Game_Utils.GetSoundEffectAudioSource().PlayOneShot(aimBackSound);
		}

		// animate aim
		Game_Utils.GetPlayer().GetComponent<Animator>().SetTrigger("Moji Aiming");

		// The arm springs are switched off while aiming so they do not fight the aim joint.
		arms.DisableSpringJoints();

		aimCenter = arms.GetCenterPoint();
		isAiming = true;
		playerAimTarget.enabled = true;
	}
	
	// stop touching the screen, so initiate the launch
	private void InitiateLaunch() 
	{
		if (!isAiming) {
			return;
		}
		
		Vector2 aimDir = aimCenter - Game_Utils.GetPlayerWorldPosition();

		// if the player is trying to just let the mouse go
		if (aimDir.magnitude < aimDeadZone) {
			arms.EnableSpringJoints();

			playerAimTarget.enabled = false;

			isAiming = false;

			Game_Utils.GetPlayer().GetComponent<Animator>().SetTrigger("Canceled Aiming");
			return;
		}

		// animate launch
		Game_Utils.GetPlayer().GetComponent<Animator>().SetTrigger("Moji Launched");

		// play the launch sound
		if (Game_Utils.GetSoundEffectAudioSource() && launchSound) {
			Game_Utils.GetSoundEffectAudioSource().PlayOneShot(launchSound);
		}

		// make the moji hand disappear
		mojiGlow.SetActive(false);

		// finish with the joint usage
		playerAimTarget.enabled = false;

		// let the mitts go!
		arms.LetBothArmsGo();

		isAiming = false;

		// calculate launch normal aka aim-normalized direction
		Vector2 launchDir = aimDir.normalized;

		// calculate launch strength from distance
		float aimDist = aimDir.magnitude;

		// map the 2.5, max range down to 0, 1
		float launchStrength = aimDist / Game_Constants.MAX_PLAYER_AIM_DISTANCE;

		float magnitude = Game_Constants.MAX_PLAYER_AIR_VELOCITY * m_launchCurve.Evaluate(launchStrength);

		// launch the player 
		playerRb.velocity = launchDir * magnitude;
	}

	private void UpdateAimPosition()
	{
		aimCenter = arms.GetCenterPoint();

		Vector2 inputWorldPos; // mouse or touch position in World coords

		if (Input.touchCount > 0) {
			inputWorldPos = Game_Utils.GetUserTouchWorldPos();
		} else {
			inputWorldPos = Game_Utils.GetUserClickWorldPos();
		}

		// where the launch direction is being aimed
		Vector2 launchPos; 

		Vector2 aimVec = inputWorldPos - aimCenter;
		Vector2 aimVecUNIT = aimVec.normalized;
		float aimVecMag = aimVec.magnitude;

		// The player trails the pointer at 70% of its distance from the arms' centre, capped at
		// 2.5 units, so the pull can never exceed full strength.
		Vector2 actualLaunchVector = aimVecUNIT * (aimVecMag * 0.7f);

		actualLaunchVector = Vector2.ClampMagnitude(actualLaunchVector, Game_Constants.MAX_PLAYER_AIM_DISTANCE);

		launchPos = aimCenter + actualLaunchVector;

		playerAimTarget.target = launchPos;
	}

	private void DrawAimingTrajectory()
	{
		// hide trajectory before updating its projected trajectory
		for (int i = 0; i < NUM_TRAJECTORY_DOTS; i++) {
			trajectoryDots[i].SetActive(false);
		}
		
		Vector2 diff = aimCenter - Game_Utils.GetPlayerWorldPosition();

		// if the player is trying to just let the mouse go, then don't draw a trajectory
		if (diff.magnitude < aimDeadZone) {
			return;
		}
		
		/* CALCULATE LAUNCH VELOCITY FROM USER AIM */
		Vector2 diffUNIT = diff.normalized;
		float diffMag = diff.magnitude;

		// This repeats the launch calculation in InitiateLaunch, so the preview matches the real
		// shot only while the two stay the same.
		float launchStrength = diffMag / Game_Constants.MAX_PLAYER_AIM_DISTANCE;

		float startMagnitude = Game_Constants.MAX_PLAYER_AIR_VELOCITY * m_launchCurve.Evaluate(launchStrength);

		Vector2 vel = diffUNIT * startMagnitude;

		// ROTATION
		float rotation = Mathf.Atan2(diffUNIT.y, diffUNIT.x);


		/* EQUATIONS OF MOTION (FROM INITIAL VELOCITY) TO MAP TRAJECTOTY */
		float length = 1.25f;
		// Sixteen dots are drawn at 1.25 / 20 = 0.0625-second steps.
		float dInc = (length / NUM_TRAJECTORY_DOTS);

		int j = 0;
		for (float i = dInc; i <= length; i += dInc) 
		{
			float change_x = vel.x * i;
			// Standard projectile offset: vy·t minus ½·g·t², written with Unity's negative
			// gravity.
			float change_y = (vel.y * i) - (0.5f * -Physics2D.gravity.y * (i * i));

			// calculate relative velocity at this point in the trajectory (v = u + at)
			float current_x = vel.x;
			float current_y = vel.y - (-Physics2D.gravity.y) * i;
			Vector2 relativeVelocity = new Vector2(current_x, current_y);

			SpriteRenderer renderer = trajectoryDots[j].GetComponent<SpriteRenderer>();
			float maxVel = 8f;

			//alternate between two alpha levels
			float alpha = 0.5f * Mathf.Cos((-i + Time.time) * 10f) + 1f;

			if (relativeVelocity.magnitude < maxVel) {

				// velocity below maxVel: blend from green towards yellow
				float percent = relativeVelocity.magnitude / maxVel;

				Color col = Color.Lerp(Color.green, Color.yellow, percent);
				col.a = alpha;
				renderer.color = col;

			} else {

				// these dots have a velocity over maxVel, which should be avoided
				float percent = (relativeVelocity.magnitude / Game_Constants.MAX_PLAYER_AIR_VELOCITY);
				// Above 8 the ratio to 16 runs from 0.5 to 1, which is remapped to 0..1 for the
				// yellow to red blend.
				percent = Game_Extensions.MapToRange(percent, 0.5f, 1, 0, 1);
				Color col = Color.Lerp(Color.yellow, Color.red, percent);
				col.a = alpha;

				renderer.color = col;
			}

			// the x, y positions of the DOT
			Vector2 playerPos = Game_Utils.GetPlayerWorldPosition();
			float x = playerPos.x + change_x;
			float y = playerPos.y + change_y;

			Vector2 pos = new Vector2(x, y);

			// CIRCLE CAST TO CHECK FOR LEVEL COLLISION WITH LINE BETWEEN CURRENT DOT AND PREVIOUS DOT
			// LayerMask(256) = LAYER 8 = LEVEL
			if (j > 0) {

				Vector2 prevDotPos = Game_Extensions.ToVector2(trajectoryDots[j-1].transform.position);

				Vector2 line = pos - prevDotPos;

				// Each step is swept with a 0.55 radius circle against layer mask 256, so the path
				// stops at the first level geometry it meets.
				RaycastHit2D levelHit = Physics2D.CircleCast(prevDotPos, 0.55f, line.normalized, line.magnitude, Game_Constants.COLLIDABLE_ENVIRONMENT_LAYER_MASK);
				
				// if there was a collision with the LEVEL, stop making the trajectory line
				if (levelHit.collider != null) {
					// The dot that hit is never shown, so the path ends before the wall.
					break;
				}
			}
		
			// set the TRAJECTORY DOT's position
			trajectoryDots[j].transform.position = pos;
			trajectoryDots[j].SetActive(true);

			j++;
		}
	}
	
	//just a little shake the player does when aiming
	private void ShakePlayer() 
	{
		float pct = CalcAimDistancePercent();
		float max_displacement = Game_Extensions.MapToRange(pct, 0, 1, 0, 0.04f);

		float s;
		s = Random.Range(0, max_displacement);
		
		float r;
		r = Random.Range(0f, 360f);
		
		Vector3 p;
		p.x = Mathf.Cos(r) * s;
		p.y = Mathf.Sin(r) * s;
		p.z = 0;
		
		transform.position += p;
	}
	
	public float CalcAimDistancePercent()
	{
		return (CalcAimDisplacement().magnitude/Game_Constants.MAX_PLAYER_AIM_DISTANCE);
	}
	
	public Vector2 CalcAimDisplacement()
	{
		return (aimCenter - Game_Utils.GetPlayerWorldPosition());
	}
	
	public Vector2 GetAimCenter()
	{
		return aimCenter;
	}

	//debugging
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, 1);
	}

	// hides the traj. points
	public void HideTrajectoryDots() {
		for (int i = 0; i < NUM_TRAJECTORY_DOTS; i++) {
			trajectoryDots[i].SetActive(false);
		}
	}

	// whenever the player hits something, make the dots disappear
	public void OnCollisionEnter2D(Collision2D collision) {
		HideTrajectoryDots();
	}
}
