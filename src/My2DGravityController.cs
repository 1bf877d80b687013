/*
 * Moves a 2D player under its own gravity, which pulls along -myNormal instead of world down, and
 * lets the player turn onto walls and ceilings. Update runs the ground check and then keyboard,
 * swipe and axis input, while on-screen buttons and a joystick call the public and message
 * handlers. Every turn goes through the ChangeGravity coroutine. It finds a surface, rotates the
 * body, switches myNormal halfway through, then stops or starts the energy drain that forces the
 * player back to the floor when energy runs out. isChangingGravity and isDead block most input
 * while a turn or a death is running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class My2DGravityController : MonoBehaviour {

	public float gravity = 10f;
	public float jumpSpeed = 10f;
	public float moveSpeed = 6f;
	/// <summary>
	/// Sign of the last horizontal move. ChangeGravity sets it to 0, so the next MoveCharacter call
	/// sees a change and reapplies the sprite scale.
	/// </summary>
	public float facingDirection = 1f;
	public bool isGrounded;

	public Transform playerSpriteTransform;

	public Animator playerAnimator;

	public float energyAmount;
	public float energyMaxAmount = 9999f;

	public int lives;
	public int maxLives = 2;

	public GameObject[] playerBodyParts;

	public GameObject phantomSprite;

	public GameObject spawnEffect;

	public GameObject deathEffect;

	public Transform playerFeets;

	public Transform[] gravityWallCheckers;

	public bool isSwipesEnabled;

	// Joystick button
	public EasyButton butLeft;
	public EasyButton butRight;
	public EasyButton butRotLeft;
	public EasyButton butRotRight;
	public EasyButton butRotUp;
	
	/// <summary>
	/// Margin added to half the collider size to get the lengths of the ground and side rays.
	/// </summary>
	float deltaGround = 0.1f;
	
	/// <summary>
	/// Checked only by keyboard and swipe input. DisableGravity clears it and EnableGravity sets
	/// it.
	/// </summary>
	bool canChangeGravity = true;
	
	public delegate void EnergyConsumptionStartEventHandler();
	
	public event EnergyConsumptionStartEventHandler EnergyConsumptionStartEvent;
	
	public delegate void EnergyConsumptionEndEventHandler();
	
	public event EnergyConsumptionEndEventHandler EnergyConsumptionEndEvent;
	
	public delegate void EnergyConstantChageEventHandler();
	
	public event EnergyConstantChageEventHandler EnergyConstantChangeEvent;
	
	public delegate void HitPointsChageEventHandler();
	
	public event HitPointsChageEventHandler HitPointsChangeEvent;
	
	public delegate void BasicEventHandler();
	
	public event BasicEventHandler JumpEvent;
	public event BasicEventHandler RotationEvent;
	public event BasicEventHandler RotationFailEvent;
	public event BasicEventHandler DieEvent;
	public event BasicEventHandler PickupEvent;
	public event BasicEventHandler KeyPickupEvent;
	
	Vector2 joystickPos = Vector2.zero;
	/// <summary>
	/// Normal of the surface the player stands on. FixedUpdate pulls against it and Jump pushes
	/// along it.
	/// </summary>
	public Vector2 myNormal;
	
	float distGround;
	float distSides;

	RaycastHit2D[] hits;
	
	float curSpeed;

	public bool isChangingGravity;
	
	Rigidbody2D myRigidbody;
	
	int isJumpingAnimatorHash;
	int curSpeedAnimatorHash;
	int gravityChangeAnimatorHash;
	int gravityChangeFailAnimatorHash;
	int gravityUpChangeFailAnimatorHash;
	int attackTriggerAnimatorHash;

	bool isImmune;
	bool isDead;


	EasySprite_HSV[] hsvArr;

	/// <summary>
	/// Cleared when a turn fails while a rotate button is still held, so holding the button does
	/// not repeat the fail feedback. The button release handlers set it again.
	/// </summary>
	bool isRotateOnHoldEnabled = true;

	//--------Swipes
	Vector2 fingerStartPos = Vector2.zero;

	float fingerStartTime = 0.0f;
	
	bool  isSwipe = false;
	
	float minSwipeDist  = 50.0f;
	float maxSwipeTime = 0.5f;

	/// <summary>
	/// Touches with an x at or left of this value are ignored for swipes.
	/// </summary>
	float minXForSwipes;

	// Use this for initialization
	void Start () {
		// Overrides any value set in the inspector.
		energyMaxAmount = 9999f;
		myNormal = transform.up;
		myRigidbody = GetComponent<Rigidbody2D>();
		// Stops physics from rotating the body, so only ChangeGravity turns it.
		myRigidbody.fixedAngle = true;
		// Half the collider height plus 0.1, so the ground ray reaches just past the feet. For
		// example, a height of 1 gives 0.6.
		distGround = GetComponent<BoxCollider2D>().size.y / 2f + deltaGround;
		distSides = GetComponent<BoxCollider2D>().size.x / 2f + deltaGround;

		isJumpingAnimatorHash = Animator.StringToHash("isJumping");
		curSpeedAnimatorHash = Animator.StringToHash("Speed");
		gravityChangeAnimatorHash = Animator.StringToHash("isChangingGravity");
		gravityChangeFailAnimatorHash = Animator.StringToHash("isChangingGravityFailed");
		gravityUpChangeFailAnimatorHash = Animator.StringToHash("isChangingUpGravityFailed");
		attackTriggerAnimatorHash = Animator.StringToHash("AttackTrigger");


		energyAmount = energyMaxAmount;
		// The drain is driven through these events, so ChangeGravity only has to raise them.
		EnergyConsumptionStartEvent += StartEnergyConsumption;
		EnergyConsumptionEndEvent += StopEnergyConsumption;

		lives = maxLives;

		Instantiate(spawnEffect, transform.position, Quaternion.identity);

		//--Joystick buttons--------
		butLeft = GameObject.Find("ButtonLeft").GetComponent<EasyButton>();
		butRight = GameObject.Find("ButtonRight").GetComponent<EasyButton>();
		//--------------------------
		
		minXForSwipes = Screen.width / 2.5f;

	}

	void FixedUpdate() {
		// Scaling by mass makes the acceleration equal gravity for any mass, directed along
		// -myNormal.
		myRigidbody.AddForce(-gravity * myRigidbody.mass * myNormal);
	}

	// Update is called once per frame
	void Update () {
		if(isDead) {
			return;
		}

		CheckGround();

		CheckInput();
	}

	void CheckGround() {
		Debug.DrawRay(transform.position, transform.right, Color.green);
		Debug.DrawRay(transform.position, -myNormal, Color.red);

		// Casts from the centre toward the current floor. Any Ground or Movable hit within
		// distGround counts as grounded.
		hits = Physics2D.RaycastAll(transform.position, -myNormal, distGround);
		isGrounded = false;

		foreach (RaycastHit2D hit in hits) {
			if (hit.transform.tag == "Ground" || (hit.transform.tag == "Movable")) {
				 isGrounded = true;
			}
		}

		playerAnimator.SetBool(isJumpingAnimatorHash, !isGrounded);


	}

	void CheckInput() {

		// No jump, turn or walk input is taken while a turn is running.
		if (isChangingGravity) {
			return;
		}

		if (Input.GetButtonDown("Jump")) { 
			Jump();
		} else if(Input.GetButtonDown("TransformToRightSide") && canChangeGravity) {

			// A right turn faces the sprite right before rotating, and the left turn below faces
			// it left.
			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * 1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);

			StartCoroutine(ChangeGravity(transform.right, transform.up));
		} else if(Input.GetButtonDown("TransformToUpSide") && canChangeGravity) {
			StartCoroutine(ChangeGravity(transform.up, -transform.right));
		} else if(Input.GetButtonDown("TransformToLeftSide") && canChangeGravity) {

			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * -1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);

			StartCoroutine(ChangeGravity(-transform.right, -transform.up));
		} else if (Input.GetKeyDown(KeyCode.R)) {
			Application.LoadLevel(0);
		}

		if (isSwipesEnabled) {

			if (Input.touchCount > 0) {
				
				foreach (Touch curTouch in Input.touches) {
					
					Debug.Log(curTouch.position.x.ToString());
					Debug.Log("width: " + Screen.width.ToString());

					if (curTouch.position.x > minXForSwipes) {

						switch (curTouch.phase) {

							case TouchPhase.Began:
								isSwipe = true;
								fingerStartTime = Time.time;
								fingerStartPos = curTouch.position;
								break;
								
							case TouchPhase.Canceled:
								// Touch/Swipe
								// cancel
								isSwipe = false;
								break;

							case TouchPhase.Moved:
								// examine duration, distance and direction to
								// determine
								// if this is a swipe.
								float gestureTime = Time.time - fingerStartTime;
								float gestureDist = (curTouch.position
								           - fingerStartPos).magnitude;
			
								// A swipe must be moving within 0.5 s of the touch and cover more
								// than 50 pixels. For example, from (500,300) to (560,320) in 0.2
								// s the length is about 63, and |60| > |20|, so it is a right
								// swipe.
								if (isSwipe && gestureTime < maxSwipeTime
								    && gestureDist > minSwipeDist) {

									Vector2 direction = curTouch.position
										- fingerStartPos;
									Vector2 swipeType = Vector2.zero;

									if (Mathf.Abs (direction.x) > Mathf
									         .Abs (direction.y)) {
										// The swipe is predominantly
										// horizontal.
										swipeType = Vector2.right * Mathf.Sign(direction.x);
									} else {
										// The swipe is predominantly
										// vertical.
										swipeType = Vector2.up * Mathf.Sign(direction.y);
									}	

									if (swipeType.x != 0.0f) {
										if (swipeType.x > 0.0f) {
											if (canChangeGravity) {
												playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * 1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
												StartCoroutine(ChangeGravity(transform.right, transform.up));
											}
										} else {
											if (canChangeGravity) {
												playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * -1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
												StartCoroutine(ChangeGravity(-transform.right, -transform.up));
											}
										}

										
									}
									
									// Down swipes do nothing.
									if (swipeType.y != 0.0f) {
										if (swipeType.y > 0.0f) {
											// upper swipe
											if (canChangeGravity) {
												StartCoroutine(ChangeGravity(transform.up, -transform.right));
											}
										}
									}

								}
								break;
						}
					}

				}

			}

		}

		curSpeed = Input.GetAxis("Horizontal");

		if (curSpeed != 0f) {

			// Clamped to ±0.8, the same speed that MoveLeft and MoveRight use.
			if (curSpeed > 0.8f) {
				curSpeed = 0.8f;
			}
			else if(curSpeed < -0.8f) {
				curSpeed = -0.8f;
			}

			MoveCharacter(curSpeed);

			// Restarted on every move, so MoveStop runs 0.25 s after the last one. The string form
			// is needed so that StopCoroutine by name can find the running coroutine.
			StopCoroutine("CheckButtonPress");
			StartCoroutine("CheckButtonPress");
		}

	}

	IEnumerator Attack() {
		playerAnimator.SetTrigger (attackTriggerAnimatorHash);

		Debug.DrawRay (playerSpriteTransform.position,
			playerSpriteTransform.right * facingDirection);

		// Hits within 1.5 units in the facing direction, and every Enemy-tagged hit is killed.
		hits = Physics2D.RaycastAll (playerSpriteTransform.position,
			playerSpriteTransform.right * facingDirection, 1.5f);

		foreach (RaycastHit2D hit in hits) {
			if (hit.collider.gameObject.tag == "Enemy") {
				hit.collider.gameObject.GetComponent<SimpleEnemy>().Die();
				Debug.Log ("Enemy hit");
			}
		}

		yield return new WaitForSeconds(0f);
	}

	void Jump() {
		if (isGrounded) {

			JumpEvent();

			// Adds to the current velocity along the surface normal, so a jump also goes away from
			// walls and ceilings.
			myRigidbody.velocity += jumpSpeed * myNormal;
		}
	}
	


	/// <summary>
	/// directionVector is where to search for the new surface, and crossVector together with that
	/// surface's normal sets the new facing. A turn toward world down (-Vector3.up) skips the
	/// surface and energy check, which is how the forced falls work.
	/// </summary>
	IEnumerator ChangeGravity(Vector3 directionVector, Vector3 crossVector) {

		// Detaches from any parent so the rotation happens in world space.
		transform.parent = null;

		

		facingDirection = 0f;

		isChangingGravity = true;
		
		Vector3 point = Vector3.zero;
		Vector3 normal = Vector3.zero;
		bool wasHit = false;

		bool goingDown = directionVector == -Vector3.up;
		
		// Casts up to 100 units from each checker. The last Ground or Movable hit across all
		// checkers gives the target point and normal.
		foreach (Transform gravityWallChecker in gravityWallCheckers) {
			
			hits = Physics2D.RaycastAll(gravityWallChecker.position, directionVector, 100);

			foreach (RaycastHit2D hit in hits) {
				if (hit.transform.tag == "Ground" || hit.transform.tag == "Movable") {
					wasHit = true;
					point = hit.point;
					normal = hit.normal;
				}
			}
		}
		
		// Fails with no surface in reach or with no energy left, unless the turn is down to the
		// floor; the fail animation flag is set for one frame and cleared.
		if (!wasHit || energyAmount <= 0) {
			if(!goingDown) {
				// Up turns use their own fail animation flag.
				if (crossVector == -transform.right) {
					if(isRotateOnHoldEnabled) {
						playerAnimator.SetBool(gravityUpChangeFailAnimatorHash, isChangingGravity);
					}
					
					isChangingGravity = false;
					yield return new WaitForSeconds(0f);
					if(isRotateOnHoldEnabled) {
						playerAnimator.SetBool(gravityUpChangeFailAnimatorHash, isChangingGravity);
					}
				} else {
					if(isRotateOnHoldEnabled) {
						playerAnimator.SetBool(gravityChangeFailAnimatorHash, isChangingGravity);	
					}
					isChangingGravity = false;
					yield return new WaitForSeconds(0f);
					if(isRotateOnHoldEnabled) {
						playerAnimator.SetBool(gravityChangeFailAnimatorHash, isChangingGravity);
					}
				}
				
				if(isRotateOnHoldEnabled) {
					RotationFailEvent();
				}

				// If a rotate button is still held after a failure, fail feedback is muted until
				// that button is released.
				if ((butRotLeft.buttonState == EasyButton.ButtonState.Press 
				    ||butRotRight.buttonState == EasyButton.ButtonState.Press)
				    || (butRotUp.buttonState == EasyButton.ButtonState.Press)) {
					Debug.Log("dis");
					isRotateOnHoldEnabled = false;
		 		}

				yield break;
			}
		}
		
		RotationEvent();


		// Rotation time in seconds. Up turns take 0.35.
		float maxt = 0.25f;

		if (crossVector == -transform.right) {

			// The value is passed on to each tile colorer's BurstColorChange.
			GravityChangeEffect(232);
			maxt = 0.35f;

		} else if(crossVector == transform.up){

			GravityChangeEffect(143);

		} else if(crossVector == -transform.up){

			GravityChangeEffect(360);
			
		}

		// Pulses the turn animation flag for one frame.
		playerAnimator.SetBool(gravityChangeAnimatorHash, isChangingGravity);
		yield return new WaitForSeconds(0f);
		playerAnimator.SetBool(gravityChangeAnimatorHash, false);

		// Kinematic, so the gravity force and contacts do not move the body during the first half
		// of the turn.
		myRigidbody.isKinematic = true;
		
		Quaternion orgRot = transform.rotation;
		
		// The new up is the surface normal, and forward is crossVector × normal, which gives
		// LookRotation a full frame.
		Vector3 myForward = Vector3.Cross(crossVector, normal);
		
		Quaternion dstRot = Quaternion.LookRotation(myForward, normal);
		
		float t = 0f;
		
		while (t < maxt) {
			t += Time.deltaTime;
			transform.rotation = Quaternion.Slerp(orgRot, dstRot, t/maxt);
			// At the midpoint (0.125 s of 0.25) physics resumes with zero velocity and myNormal
			// switches, so FixedUpdate then pulls toward the new surface.
			if (t > maxt/2f && myRigidbody.isKinematic) {

				myRigidbody.isKinematic = false;
				myRigidbody.velocity = Vector2.zero;
				myNormal = normal;

			}
			yield return new WaitForSeconds(0f);
		}

		isChangingGravity = false;

		
		// The drain stops, then restarts one frame later if the player is not upright on a floor,
		// so energy drains only on walls and ceilings.
		EnergyConsumptionEndEvent();
		yield return new WaitForSeconds(0f);


		// For a unit up vector y lies in [-1,1], so this test holds whenever y is below 0.8.
		if (transform.up.y < 0.8f || transform.up.y > 1.2f) {
			EnergyConsumptionStartEvent();
		}
		
		
		curSpeed = 0f;
		playerAnimator.SetFloat (curSpeedAnimatorHash, Mathf.Abs (curSpeed));

	}
	
	public void StartEnergyConsumption() {
		StartCoroutine("EnergyConsumeCoroutine");
	}
	
	public void StopEnergyConsumption() {
		StopCoroutine("EnergyConsumeCoroutine");
	}
	
	/// <summary>
	/// Energy falls by the elapsed seconds, so 9999 lasts about 9999 s off the floor. At zero the
	/// player is turned back to the floor.
	/// </summary>
	IEnumerator EnergyConsumeCoroutine() {
		while (energyAmount > 0) {
			energyAmount -= Time.deltaTime;
			yield return new WaitForSeconds(0f);
		}
		
		StartCoroutine(ChangeGravity(-Vector3.up, Vector3.right));
	}
	
	public void IncreaseEnergy(float amount) {

		PickupEvent();

		energyAmount += amount;
		// Clamped to energyMaxAmount after adding.
		if (energyAmount > energyMaxAmount) {
			energyAmount = energyMaxAmount;
		}
		EnergyConstantChangeEvent();
	}
	
	/// <summary>
	/// Death starts once lives reach 0 or less. The isDead check in HitAndPushPlayer keeps later
	/// hits from starting it again.
	/// </summary>
	public void HitPlayer() {
		lives--;
		HitPointsChangeEvent();
		if (lives <= 0) {
			StartCoroutine(PlayerDeathAction());
		}
	}
	
	public IEnumerator PlayerDeathAction() {

		// A missing key reads as 0, so ads show unless the flag was saved as nonzero.
		if (PlayerPrefs.GetInt("IsAdsDisabled") == 0) {
			AdDisplayer.instance.DisplayAds();
			Debug.Log ("Showing ads");
		} else {
			Debug.Log ("Ads has been removed, nothing to show");
		}

		// Stops Update and every handler that checks isDead.
		isDead = true;
		
		playerAnimator.enabled = false;
		// Turns the body back to the floor even with no energy left.
		StartCoroutine(ChangeGravity(-Vector3.up, Vector3.right));
		GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);

		Instantiate(deathEffect, transform.position, Quaternion.identity);
		
		DieEvent();
		
		foreach (GameObject part in playerBodyParts) {
			part.transform.parent = null;

			part.GetComponent<Collider2D>().enabled = true;

			part.SetActive(true);

			// Parts are released two frames apart. Each part gets its Rigidbody2D one frame after
			// activation and its launch values one frame after that.
			yield return new WaitForSeconds(0f);

			part.AddComponent<Rigidbody2D>();
		
			yield return new WaitForSeconds(0f);

			// Random.Range with int arguments excludes the maximum, so the x speed is -3 through
			// 2.
			part.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3, 3), 10);
			part.GetComponent<Rigidbody2D>().mass = 10;
			part.GetComponent<Rigidbody2D>().gravityScale = 5;
			
		}
		
		phantomSprite.SetActive(false);

		// The level restarts 2 s after the last part is launched.
		yield return new WaitForSeconds(2.0f);
		GameManager.Instance.RestartLevel();
	}

	public void DisableGravity() {

		// Turns the player only when not upright on a floor, but canChangeGravity is cleared
		// either way.
		if (transform.up.y < 0.8f || transform.up.y > 1.2f)
			StartCoroutine(ChangeGravity(-Vector3.up, Vector3.right));

		canChangeGravity = false;

	}

	public void FallDown() {
		if (transform.up.y < 0.8f || transform.up.y > 1.2f)
			StartCoroutine(ChangeGravity(-Vector3.up, Vector3.right));
	}

	public void EnableGravity() {
		canChangeGravity = true;
	}

	IEnumerator ImmuneCountdownCoroutine() {
		isImmune = true;
		yield return new WaitForSeconds(0.25f);
		isImmune = false;
	}

	public void HitAndPushPlayer() {

		if (isImmune || isDead) {
			return;
		}

		HitPlayer();
		// Pushes along the sprite's up, away from the current surface, then gives 0.25 s of
		// immunity.
		myRigidbody.velocity = 10f * playerSpriteTransform.up;

		StartCoroutine(ImmuneCountdownCoroutine());

	}

	//--Joystick Movement controls-------
	public void On_JoystickMove(MovingJoystick move) {
		// Only stored here. The turn is chosen when the stick is released.
		joystickPos = move.joystickAxis;
	}

	public void On_JoystickMoveEnd(MovingJoystick move) {
		CheckJoystickInput();
	}

	void OnJumpTouch() {
		if (isChangingGravity || isDead) {
			return;
		}

		Jump();
	}

	void OnRotLeft() {}

	void OnRotRight() {}

	void OnRotUp() {}
	//---------------------------------

	//--Move control Button Controls------
	void OnRotLeftPress() {
		if (isChangingGravity || isDead) {
			return;
		}

		// Starts the turn before the sprite flip, and the flip is skipped while fail feedback is
		// muted.
		StartCoroutine(ChangeGravity(-transform.right, -transform.up));

		if (isRotateOnHoldEnabled) {
			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * -1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
		}
	}

	void OnRotUpPress() {
		if (isChangingGravity || isDead) {
			return;
		}

		StartCoroutine(ChangeGravity(transform.up, -transform.right));
	}

	void OnRotRightPress() {
		if (isChangingGravity || isDead) {
			return;
		}

		StartCoroutine(ChangeGravity(transform.right, transform.up));

		if (isRotateOnHoldEnabled) {
			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * 1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
		}
	}

	void OnRotLeftUp() {
		Debug.Log("en");
		isRotateOnHoldEnabled = true;
	}
	
	void OnRotUpUp() {
		isRotateOnHoldEnabled = true;
	}

	void OnRotRightUp() {
		isRotateOnHoldEnabled = true;
	}
	//-------------------------------------

	//--Joystick logic-------
	void CheckJoystickInput() {
		if (isChangingGravity || isDead) {
			return;
		}

		// Left and right take precedence over up. Each needs more than 0.5 on its axis, and down
		// does nothing.
		if (joystickPos.x < -0.5f) {

			StartCoroutine(ChangeGravity(-transform.right, -transform.up));

			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * -1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
			
		} else if(joystickPos.x > 0.5f) {

			StartCoroutine(ChangeGravity(transform.right, transform.up));
		
			playerSpriteTransform.localScale = new Vector3(Mathf.Abs(playerSpriteTransform.localScale.x) * 1, playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
			
		} else if(joystickPos.y > 0.5f) {
			
			StartCoroutine(ChangeGravity(transform.up, -transform.right));

		}

	}
	//--Button controls, moving left/right------
	public void MoveLeft() {
		MoveCharacter(-0.8f);
		StopCoroutine("CheckButtonPress");
		StartCoroutine("CheckButtonPress");
	}

	public void MoveRight() {
		MoveCharacter(0.8f);
		StopCoroutine("CheckButtonPress");
		StartCoroutine("CheckButtonPress");
	}

	public void MoveStop() {
		curSpeed = 0f;
		playerAnimator.SetBool("isPulling", false);
		playerAnimator.SetFloat (curSpeedAnimatorHash, curSpeed);
	}
	//------------------------------------------

	IEnumerator CheckButtonPress() {
		yield return new WaitForSeconds(0.25f);
		// Stops only if neither on-screen move button is still held.
		if (butLeft.buttonState == EasyButton.ButtonState.None &&
		    butRight.buttonState == EasyButton.ButtonState.None) {
			MoveStop();
		}
	}

	public void MoveCharacter(float axis) {

		if (isChangingGravity || isDead) {
			return;
		}

		curSpeed = axis;

		// Mathf.Sign returns 1 for 0, so facingDirection becomes ±1 here.
		if (facingDirection != Mathf.Sign (curSpeed)) {
			facingDirection = Mathf.Sign (curSpeed);
			playerSpriteTransform.localScale = new Vector3 (Mathf
				.Abs (playerSpriteTransform.localScale.x) * facingDirection,
				playerSpriteTransform.localScale.y, playerSpriteTransform.localScale.z);
		}

		// A side ray from the centre blocks movement on Ground. If that is clear, a ray from the
		// feet sets the pulling animation on Movable and also blocks on Ground.
		hits = Physics2D.RaycastAll (transform.position,
			Mathf.Sign (curSpeed) * transform.right, distSides);

		
		playerAnimator.SetBool("isPulling", false);
		bool stopMoving = false;

		foreach (RaycastHit2D hit in hits) {
			if (hit.transform.tag == "Ground") {	
				stopMoving = true;
				curSpeed = 0;
				break;
			}
		}

		if (!stopMoving) {
			hits = Physics2D.RaycastAll (playerFeets.position,
				Mathf.Sign (curSpeed) * playerFeets.right, distSides);
			foreach (RaycastHit2D hit in hits) {
				if (hit.transform.tag == "Movable") {
					playerAnimator.SetBool ("isPulling", true);
				} else if (hit.transform.tag == "Ground") {
					stopMoving = true;
					curSpeed = 0;
					break;
				}
			}
		}

		if (!stopMoving) {
			// Translates in local space, so walking follows the current surface. For example, 0.8
			// × 6 moves 4.8 units a second.
			transform.Translate (curSpeed * moveSpeed * Time.deltaTime, 0, 0);
		}

		playerAnimator.SetFloat (curSpeedAnimatorHash, Mathf.Abs (curSpeed));

	}

	//-Temp special effects
	void GravityChangeEffect(int shiftColor) {
		foreach (TileColorer tileController in GameManager.Instance.tcList) {
			// Skips tiles that are destroyed, already changing or inactive.
			if (tileController != null && !tileController.isChanging && tileController.gameObject.activeSelf) {
				tileController.StartCoroutine ("BurstColorChange", shiftColor);		
			}
		}
	}
}
