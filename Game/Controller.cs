/*
 * Third-person character movement driven by keyboard axes or the on-screen Joystick. Each frame
 * Update records a jump press, computes direction and speed relative to the camera, applies
 * gravity and jumping, moves the CharacterController and reads grounded state from its collision
 * flags. The same direction logic swaps the facing texture on the planer object according to
 * gameData.attack and makes its scale pulse. Because IsGrounded uses the flags from the previous
 * Move, gravity and jumping act on last frame's contact.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	public GameObject planer;
	public Texture uptexture;
	public Texture lefttexture;
	public Texture righttexture;
	public Texture downtexture;
	public Texture a_uptexture;
	public Texture a_lefttexture;
	public Texture a_righttexture;
	public Texture a_downtexture;

	public bool isMobile;
	private float deg;
	GameDataScript gameData;
	RaycastHit hitInfo;
	private float mainScale = 0.2f;
	public float walkMaxAnimationSpeed = 0.75f;
	public float trotMaxAnimationSpeed = 1.0f;
	public float runMaxAnimationSpeed = 1.0f;
	public float jumpAnimationSpeed = 1.15f;
	public float landAnimationSpeed = 1.0f;
	
	public float walkSpeed = 2f;
	public float trotSpeed = 4f;
	public float runSpeed = 6f;
	
	public float inAirControlAcceleration = 3.0f;


	public float jumpHeight = 0.5f;
	
	public float gravity = 20.0f;

	public float speedSmoothing = 10.0f;

	public float rotateSpeed = 500.0f;

	public float trotAfterSeconds = 3.0f;
	
	public bool canJump = true;
	
	/// <summary>
	/// A jump press is buffered for jumpTimeout (0.15 s), and a new jump is blocked for
	/// jumpRepeatTime (0.05 s) after the last one.
	/// </summary>
	private float jumpRepeatTime = 0.05f;
	private float jumpTimeout = 0.15f;
	private float groundedTimeout = 0.25f;
	

	private Vector3 moveDirection = Vector3.zero;
	
	private float verticalSpeed = 0.0f;

	private float moveSpeed = 0.0f;

	private CollisionFlags collisionFlags;

	private bool jumping = false;
	private bool jumpingReachedApex = false;
	
	private bool movingBack = false;
	private bool isMoving = false;
	private float walkTimeStart = 0.0f;
	private float lastJumpStartHeight = 0.0f;

	private float lastJumpButtonTime = -10.0f;
	private float lastJumpTime = -1.0f;
	
	private float lastGroundedTime = 0.0f;
	
	
	private Vector3 inAirVelocity = Vector3.zero;
	
	private float lockCameraTimer = 0.0f;

	private Joystick joy;

	public bool isControllable = true;

	private void Awake (){
		moveDirection = transform.TransformDirection(Vector3.forward);
		joy = (Joystick) GameObject.Find("Joystick").GetComponent(typeof(Joystick));
		gameData = (GameDataScript) GameObject.Find("!GameData").GetComponent(typeof(GameDataScript));
		if(isMobile){joy.enabled = true;}
		else{joy.enabled = false;}
	}

	private void Start (){}

	/// <summary>
	/// Invoked through SendMessage("DidJump") from ApplyJumping; it clears the buffered press so
	/// one press gives one jump.
	/// </summary>
	private void DidJump (){
		jumping = true;
		jumpingReachedApex = false;
		lastJumpTime = Time.time;
		lastJumpStartHeight = transform.position.y;		
		lastJumpButtonTime = -10f;
	}
	
	private void ApplyGravity (){
		if (isControllable)
		{
			bool jumpButton = Input.GetButton("Jump");

			if (jumping && !jumpingReachedApex && verticalSpeed <= 0.0f)
			{
				jumpingReachedApex = true;
				SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
			}
			if (IsGrounded()){
				// Zeroing on the ground is overridden in the same frame when ApplyJumping, which
				// runs next, starts a jump.
				verticalSpeed = 0;
			}
			else{
				verticalSpeed -= gravity * Time.deltaTime;
			}
		}
	}
	
	private void ApplyJumping (){
		if (lastJumpTime + jumpRepeatTime > Time.time)
			return;
		
		if (IsGrounded() && canJump && Time.time < lastJumpButtonTime + jumpTimeout) {
			verticalSpeed = CalculateJumpVerticalSpeed (jumpHeight);
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}

	private float CalculateJumpVerticalSpeed (float targetJumpHeight){		
		// Uses v = √(2·h·g), which reaches height h under gravity g; e.g. √(2·0.5·20) ≈ 4.47.
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
	}	

	void checkPoints (){
		// Casts straight down from the player.
		if (Physics.Raycast(transform.position, new Vector3(0,-2f,0), out hitInfo)){
			Debug.DrawLine(transform.position, new Vector3(transform.position.x,transform.position.y-5f,transform.position.z));
			Debug.Log(hitInfo.collider.name);
			// Only colliders named exactly "point" are collected; destroying the object stops it
			// from being counted again.
			if(hitInfo.collider.name.Equals("point")){
				gameData.addPoint(1);
				Destroy(hitInfo.collider.gameObject);
			}
		}
	}

	private void Update (){
		if (!isControllable)
		{
				Input.ResetInputAxes();
		}
		
		if (Input.GetButtonDown ("Jump"))
		{
			lastJumpButtonTime = Time.time;
		}
		UpdateSmoothedMovementDirection();
		ApplyGravity ();
		ApplyJumping ();
		
		Vector3 movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0) + inAirVelocity;
		movement *= Time.deltaTime;
		
		CharacterController controller =(CharacterController) gameObject.GetComponent("CharacterController");
		// The collision flags kept here drive IsGrounded for the rest of this frame and for the
		// next one.
		collisionFlags = controller.Move(movement);

		if (IsGrounded())
		{
			lastGroundedTime = Time.time;
			// Air control is accumulated only while airborne and discarded on landing.
			inAirVelocity = Vector3.zero;
			if (jumping){
				jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	private void UpdateSmoothedMovementDirection (){
		Transform cameraTransform = Camera.main.transform;
		bool grounded = IsGrounded();
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// This is perpendicular to the flattened camera forward, e.g. forward (0,0,1) gives right
		// (1,0,0).
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		float v = 0;
		float h = 0;
		// Input stays zero while the game is not running, so the character coasts to a stop.
		if(gameData.running){
			if (!isMobile){v = Input.GetAxisRaw("Vertical");
				h = Input.GetAxisRaw("Horizontal");
			}
			else{
				v = joy.yaxis;
				h = joy.xaxis;
			}
		}
		GameDataScript data = (GameDataScript) GameObject.Find("!GameData").GetComponent(typeof(GameDataScript));
		if(v < -0.2f){
			movingBack = true;
			if(data.attack){planer.renderer.material.mainTexture = downtexture;}
			else{planer.renderer.material.mainTexture = a_downtexture;}
		}
		else{
			movingBack = false;
			if(data.attack){planer.renderer.material.mainTexture = uptexture;}
			else{planer.renderer.material.mainTexture = a_uptexture;}
		}
		bool wasMoving = isMoving;
		isMoving = Mathf.Abs (h) > 0.1f || Mathf.Abs (v) > 0.1f;
		
		Vector3 targetDirection = h * right + v * forward;
		// Horizontal input is checked after vertical, so a sideways texture wins over the up or
		// down one.
		if(h>0.1f){
			if(data.attack){planer.renderer.material.mainTexture = righttexture;}
			else{planer.renderer.material.mainTexture = a_righttexture;}
		}
		if(h<-0.1f){	
			if(data.attack){planer.renderer.material.mainTexture = lefttexture;}
			else{planer.renderer.material.mainTexture = a_lefttexture;}
		}
		deg += 0.1f;
		if(deg > 360){
			deg = 1;
		}
		// Mathf.Sin takes radians, so deg advancing 0.1 per frame makes the scale wobble by about
		// ±0.011 around 0.2.
		planer.transform.localScale = new Vector3(mainScale+Mathf.Sin(deg)/90,1,mainScale+Mathf.Sin(deg)/90);
		
		if (grounded){
			lockCameraTimer += Time.deltaTime;
			if (isMoving != wasMoving)
				lockCameraTimer = 0.0f;
			
			
			if (targetDirection != Vector3.zero){
				
				
				// When slower than 0.9·walkSpeed (1.8) the direction snaps to the input; otherwise
				// it turns at most rotateSpeed degrees per second, e.g. 10° at 0.02 s per frame.
				if (moveSpeed < walkSpeed * 0.9f && grounded){
					moveDirection = targetDirection.normalized;
				}
				else{
					moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
					moveDirection = moveDirection.normalized;
				}
			}
			
			// At 0.02 s per frame k is 0.2, so speed closes a fifth of the gap each frame.
			float k = (speedSmoothing * Time.deltaTime);
			float targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);

			if (Input.GetKey (KeyCode.LeftShift) | Input.GetKey (KeyCode.RightShift))
				targetSpeed *= runSpeed;
			else if (Time.time - trotAfterSeconds > walkTimeStart){
				targetSpeed *= trotSpeed;
			}
			else{
				targetSpeed *= walkSpeed;
			}
			moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, k);
			
			if (moveSpeed < walkSpeed * 0.3f)
				walkTimeStart = Time.time;
		}
		else{
			if (jumping)
				lockCameraTimer = 0.0f;
			
			if (isMoving)
				inAirVelocity += targetDirection.normalized * Time.deltaTime * inAirControlAcceleration;
		}
	}

	float GetSpeed (){
		return moveSpeed;
	}
	
	bool IsJumping (){
		return jumping;
	}
	
	bool IsGrounded (){
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	Vector3 GetDirection (){
		return moveDirection;
	}
	
	bool IsMovingBackwards (){
		return movingBack;
	}
	
	float GetLockCameraTimer (){
		return lockCameraTimer;
	}

	bool IsMoving (){
		if(!isMobile){
			// It uses a summed threshold of 0.5, unlike the 0.1 per-axis test that sets isMoving.
			return Mathf.Abs(Input.GetAxisRaw("Vertical")) + Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f;
		}
		else{
			return Mathf.Abs(joy.yaxis) + Mathf.Abs(joy.xaxis) > 0.5f;
		}
	}
	
	bool HasJumpReachedApex (){
		return jumpingReachedApex;
	}

	bool IsGroundedWithTimeout (){
		// Stays true for groundedTimeout (0.25 s) after the last grounded frame.
		return lastGroundedTime + groundedTimeout > Time.time;
	}
	
	void Reset (){
		// Unity calls Reset when the component is added or reset in the editor.
		gameObject.tag = "Player";
	}
	
	void die(){
	}
}
