/*
 * Drives a skateboarder on a CharacterController. Each frame Update reads the vertical and
 * horizontal input axes, steers and moves the body along its local right axis, tilts it to the
 * ground normal, and keeps grounded state in shared GlobalVariables flags. While airborne, input
 * spins or flips the character parent, and completed turns are reported to GameManager as stunts.
 * Outfit textures come from a five-digit PlayerPrefs string in Awake. AnimationToPlay turns
 * animation states into Animator values and silences the skate sound. Trigger contacts report
 * pickups, circles, wrong direction and the finish to GameManager.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CharacterControllerScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so it is null while this controller is
    /// disabled.
    /// </summary>
    public static CharacterControllerScript Instance;

    CharacterController _controller;


    public Animator _SelfAnim;

    Vector3 ForwardDirection;
    /// <summary>
    /// Holds -15, 15 or 0 from the horizontal input. ResetCharacterRotation turns it into a yaw
    /// target of 90 minus the value for the visible model.
    /// </summary>
    float valueForXLean = 0;

    public Transform _CharacerParent;
    public Transform _CharacterObj;

    public GameObject _trainRenderer;

    float currentDirection;
    float currentVelocity;
    public float speed = 10.0F;

    private float gravity = 6.0F;

    /// <summary>
    /// Input axes for the current frame. While airborne both are zeroed after stunt handling, so
    /// the rest of that frame uses no steering and base speed.
    /// </summary>
    float v = 0;
    float h = 0;
    /// <summary>
    /// One-shot guard so the level-complete coast sets v to 1 and starts the skate animation only
    /// once. It is cleared again whenever play resumes.
    /// </summary>
    bool isLevelCompleteEntry = false;
    /// <summary>
    /// Arm flags for CalculateFlipValues. A turn is only awarded after its flag was set
    /// mid-rotation. Both are cleared on the ground.
    /// </summary>
    bool isFlip = false;
    bool isRotate = false;

    /// <summary>
    /// Smoothed ground normal, starting straight up. It is also the direction the ground raycast is
    /// cast against.
    /// </summary>
    Vector3 currentNormal = Vector3.up;

    /// <summary>
    /// Seconds since the controller last touched ground. Airborne state is only declared after 0.15
    /// s of this, so small bumps do not count as jumps.
    /// </summary>
    float _fNonGroundTime;


    private void OnDisable()
    {
        // Resetting the shared animation state to IDLE lets the next AnimationToPlay call through
        // its same-state check.
        GlobalVariables.mCharAnimation = e_CHAR_ANIMATION_STATE.IDLE;
        Instance = null;
    }

    private void OnEnable()
    {
        Instance = this;
        GlobalVariables.mCharAnimation = e_CHAR_ANIMATION_STATE.IDLE;
    }

    private void Awake()
    {
        Instance = this;
        SetDressBasedOnSelected();
    }

    public Material _ShirtMat;
    public Material _PantMat;
    public Material _ShoeMat;
    public Material _BoardMat;
    public Texture[] _SkaterTexture;

    public Texture[] _BoardTextures;

    /// <summary>
    /// Reads the saved outfit string and writes textures onto the four materials. The string
    /// defaults to "11111" when nothing is stored yet.
    /// </summary>
    void SetDressBasedOnSelected()
    {
        if (!PlayerPrefs.HasKey(GlobalVariables._sSelectedDressInOrder))
        {
            PlayerPrefs.SetString(GlobalVariables._sSelectedDressInOrder, "11111");
        }

        string str_SelectedDress = PlayerPrefs.GetString(GlobalVariables._sSelectedDressInOrder);
        // Each character is one digit: full pack, then board, shirt, pant, shoe. Digits are
        // 1-based texture indices, so "03214" (no pack) gives board _BoardTextures[2], shirt
        // _SkaterTexture[1], pant [0] and shoe [3]. Slots 2 to 5 must therefore hold 1 or more
        // when the pack digit is 0.
        int int_isFullPackSelected = int.Parse(str_SelectedDress.Substring(0, 1));
        int int_BoardSelected = int.Parse(str_SelectedDress.Substring(1, 1));
        int int_ShirtSelected = int.Parse(str_SelectedDress.Substring(2, 1));
        int int_PantSelected = int.Parse(str_SelectedDress.Substring(3, 1));
        int int_ShoeSelected = int.Parse(str_SelectedDress.Substring(4, 1));

        if (int_isFullPackSelected == 0)
        {
            Debug.Log("PACK No PAck-- ");
            _ShirtMat.mainTexture = _SkaterTexture[int_ShirtSelected - 1];
            _PantMat.mainTexture = _SkaterTexture[int_PantSelected - 1];
            _ShoeMat.mainTexture = _SkaterTexture[int_ShoeSelected - 1];

            _BoardMat.mainTexture = _BoardTextures[int_BoardSelected - 1];
        }
        else
        {
            Debug.Log("PACK -- ");
            // A chosen pack uses the same index everywhere, so pack 2 puts _SkaterTexture[1] on
            // all three clothing materials and _BoardTextures[1] on the board.
            _ShirtMat.mainTexture = _SkaterTexture[int_isFullPackSelected - 1];
            _PantMat.mainTexture = _SkaterTexture[int_isFullPackSelected - 1];
            _ShoeMat.mainTexture = _SkaterTexture[int_isFullPackSelected - 1];

            _BoardMat.mainTexture = _BoardTextures[int_isFullPackSelected - 1];
        }


    }

    void Start () {
		_controller = GetComponent<CharacterController>();
		// Slopes steeper than 45 degrees block the controller.
		_controller.slopeLimit = 45;
	}
	
	/// <summary>
	/// Degrees applied per frame: ground steering is h times this, and each airborne spin or flip
	/// step uses rotationDamp.
	/// </summary>
	float _fDirectionDamping = 1.75f;
	float rotationDamp = 10f;
	
	void Update () {

        // Outside PLAYING only LEVEL_COMPLETED does anything, letting the skater coast to a stop.
        // Every other state freezes movement.
        if (GlobalVariables.mGameState != eGAMESTATE.PLAYING)
        {
            if (GlobalVariables.mGameState == eGAMESTATE.LEVEL_COMPLETED)
            {
                if (!isLevelCompleteEntry)
                {
                    AnimationToPlay(e_CHAR_ANIMATION_STATE.SKATE);
                    v = 1.0f; 
                    isLevelCompleteEntry = true;
                }

                // v decays towards 0 by deltaTime per frame. At 60 fps each frame keeps about 98.3
                // percent, so the speed halves in roughly 0.7 s.
                v = Mathf.Lerp(v, 0f, Time.deltaTime);
                float completeTargetVelocity = speed * v;

                currentVelocity = Mathf.Lerp(currentVelocity, completeTargetVelocity, Time.deltaTime * 2);
                ForwardDirection = transform.right * currentVelocity;
                // Only 0.3 of gravity, 1.8 units per second downward, while coasting.
                ForwardDirection.y -= gravity * 0.3f;

                _controller.Move(ForwardDirection * Time.deltaTime);

                Vector3 _vRo = _CharacerParent.localEulerAngles;
                _vRo.y = Mathf.LerpAngle(_vRo.y, -90f, Time.deltaTime * 1.5f);
                _CharacerParent.localEulerAngles = _vRo;

                if (_controller.isGrounded)
                {
                    _fNonGroundTime = 0;

                    if (!GlobalVariables.mb_isGrounded)
                    {
                        SoundManager.staticscript_soundMgr.LandAfterAir();
                        AnimationToPlay(e_CHAR_ANIMATION_STATE.SKATE);
                        _trainRenderer.SetActive(true);
                    }

                    GlobalVariables.mb_isGrounded = true;
                }
                else
                {
                  
                    // Spins the parent 350 degrees per second while in the air after the finish.
                    _CharacerParent.Rotate((Vector3.up) * Time.deltaTime * 350f);

                    _fNonGroundTime += Time.deltaTime;
                    if (GlobalVariables.mb_isGrounded)
                    {
                        _trainRenderer.SetActive(false);
                        AnimationToPlay(e_CHAR_ANIMATION_STATE.JUMP_TIME);
                    }
                    GlobalVariables.mb_isGrounded = false;
                }
                    
            }
           
            return;
        }

        if (CheckForLevelFailed())
            return;

        isLevelCompleteEntry = false;

        v = CrossPlatformInputManager.GetAxis("Vertical");
        h = CrossPlatformInputManager.GetAxis("Horizontal");

        // Airborne stunts. Flips need a grab held; spins do not. Once one kind starts, its
        // in-progress flag blocks the other until landing clears both flags.
        if (!GlobalVariables.mb_isGrounded) 
        {
            if (v > 0.5f)
            {
                if (GlobalVariables.mb_isGrabLeft || GlobalVariables.mb_isGrabRight) 
                {
                    if (!GlobalVariables.mb_IsRotatinInProgress)
                    {
                        GlobalVariables.mb_IsFlipInProgress = true;
                        _CharacerParent.Rotate(Vector3.forward * rotationDamp);
                    }
                }

            }

            if (v < -0.5f)
            {
                if (GlobalVariables.mb_isGrabLeft || GlobalVariables.mb_isGrabRight) 
                {
                    if (!GlobalVariables.mb_IsRotatinInProgress)
                    {
                        GlobalVariables.mb_IsFlipInProgress = true;
                        _CharacerParent.Rotate(Vector3.forward * -rotationDamp);
                    }

                }

            }

            if (h > 0.5f)
            {
                if (!GlobalVariables.mb_IsFlipInProgress)
                {
                    GlobalVariables.mb_IsRotatinInProgress = true;
                    _CharacerParent.Rotate(Vector3.up * rotationDamp);
                }
            }

            else if (h < -0.5f)
            {
                if (!GlobalVariables.mb_IsFlipInProgress)
                {
                    _CharacerParent.Rotate(Vector3.up * -rotationDamp);
                    GlobalVariables.mb_IsRotatinInProgress = true;
                }
            }

        

            // In the air both rotation-easing parts of ResetCharacterRotation require grounding,
            // so here it only updates the lean.
            ResetCharacterRotation();
            CalculateFlipValues();

            // Zeroing the input stops airborne steering and lean for the rest of this frame. The
            // speed target drops to the base quarter speed.
            v = 0.0f;
            h = 0.0f;
        }
        else {
            GlobalVariables.mb_IsFlipInProgress = false;
            GlobalVariables.mb_IsRotatinInProgress = false;
            ResetCharacterRotation();
            isFlip = false;
            isRotate = false;
        }

        // Input beyond 0.25 either way leans the model: right gives -15, left 15.
        if (h > 0.25f || h < -0.25f)
        {
            if (h > 0.25f)
            {
                valueForXLean = -15f;
            }
            else
            {
                valueForXLean = 15f;
            }
        }
        else
        {
            valueForXLean = 0f;
        }

        // eulerAngles.y is in 0 to 360, so steering is allowed within 75 degrees either side of 0.
        // Past that the whole rotation slerps back to identity at rate 5, pulling the heading back
        // to world X.
        if (transform.eulerAngles.y < 75f || transform.eulerAngles.y > 285f)
        {
            transform.Rotate(0f, h * _fDirectionDamping, 0f);
        }	
        else
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(Vector3.zero), Time.deltaTime * 5f);

        // Movement runs along local X, not forward, and reverse input is clamped away.
        ForwardDirection = transform.TransformDirection(Vector3.right);
        if (v < 0)
            v = 0;

        // With speed 10, v = 0 gives 2.5 and v = 1 gives 27.5. Dividing by speed times 2.75 maps
        // this to a skate volume of about 0.09 to 1.
        float targetVelocity = speed*((v*2.5f)+0.25f);

        SoundManager.staticscript_soundMgr.skateVolume(targetVelocity / (speed*2.75f));

        currentVelocity = Mathf.Lerp(currentVelocity, targetVelocity, Time.deltaTime*2f);
        currentDirection = transform.eulerAngles.y;


      
            RaycastHit hit;
            // Only when grounded: the ray is cast against the smoothed normal. The result is eased
            // towards the hit normal at rate 4, then rotation is rebuilt from it with the current
            // yaw kept.
            if ((GlobalVariables.mb_isGrounded) && Physics.Raycast(transform.position, -currentNormal, out hit))
            {
                currentNormal = Vector3.Lerp(currentNormal, hit.normal, Time.deltaTime * 4.0f);
                Quaternion rotation = Quaternion.FromToRotation(Vector3.up, currentNormal);
                transform.rotation = rotation * Quaternion.Euler(0, currentDirection, 0);
            }
        

         

        if (_controller.isGrounded)
		{
			_fNonGroundTime = 0;

			// First grounded frame after being airborne: trail back on, air-time text off, and a
			// landing animation chosen from the yaw.
			if (!GlobalVariables.mb_isGrounded)
			{
				_trainRenderer.SetActive(true);
				GameManager.Instance.DisableAirTimeTextEffects();
                CheckToPlayHitAnimation();
            }

			GlobalVariables.mb_isGrounded = true;
		}
		else
		{
			_fNonGroundTime += Time.deltaTime;

			if (_fNonGroundTime > 0.15f)
			{
				// First frame counted as airborne: jump sound, trail off, and a grab or air-time
				// animation.
				if (GlobalVariables.mb_isGrounded)
				{
					SoundManager.staticscript_soundMgr.Jump();
					_trainRenderer.SetActive(false);
                    if (GlobalVariables.mb_isGrabLeft)
                    {
                        AnimationToPlay(e_CHAR_ANIMATION_STATE.GRAB_LEFT);
                    }
                    else if (GlobalVariables.mb_isGrabRight)
                    {
                        AnimationToPlay(e_CHAR_ANIMATION_STATE.GRAB_RIGHT);
                    }
                    else
                    {
                        AnimationToPlay(e_CHAR_ANIMATION_STATE.JUMP_TIME);
                    }
				} 
				GlobalVariables.mb_isGrounded = false;
			}
		}
        ForwardDirection = ForwardDirection * currentVelocity;
        // Gravity is subtracted from a freshly built vector each frame, so it is a constant 6
        // units per second fall rather than an accelerating one.
        ForwardDirection.y -= gravity;
        _controller.Move(ForwardDirection*Time.deltaTime);
	}

    /// <summary>
    /// Fails when the body's own pitch or roll is more than 30 degrees from level, that is between
    /// 30 and 330 in Unity's 0–360 angles. An x of 35 fails; 340, meaning -20, passes. On failure
    /// it zeroes the rotation, and Update skips movement that frame.
    /// </summary>
    bool CheckForLevelFailed()
    {
        Vector3 targetCharRot = transform.localEulerAngles;

        if ((targetCharRot.x > 30f && targetCharRot.x < 330f) || (targetCharRot.z > 30f && targetCharRot.z < 330f) )
        {
            transform.eulerAngles = Vector3.zero;
            AnimationToPlay(e_CHAR_ANIMATION_STATE.LEVEL_FAILED);
            GameManager.Instance.LevelFailed("Oops! you have falldown. Be stable and try again.");
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// True only when the flags equal Below exactly, so touching a side at the same time gives
    /// false.
    /// </summary>
    bool isCheckGroundHit()
    {
        Debug.Log(_controller.collisionFlags);
        if (_controller.collisionFlags == CollisionFlags.Below)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A flip or spin is armed when its angle passes 210 to 225 degrees (wider than one 10 degree
    /// step, so a turn either way is armed) and awarded when it then
    /// reaches below 30 or above 320, so it counts roughly a half turn past the start in either
    /// direction.
    /// </summary>
    void CalculateFlipValues()
    {
        Vector3 _characterTargetRot = _CharacerParent.localEulerAngles;

        // The arm window is 15 degrees wide, so a 10 degree step cannot skip it. Spinning +10 per
        // frame from 0 arms near 220 and awards once past 320.
        if (!isFlip)
        {
            if (_characterTargetRot.z > 210f && _characterTargetRot.z < 225f)
            {
                isFlip = true;
            }
        }
        else if (isFlip)
        {
            // z below 30 awards the BACKFLIP grip stunts and z above 320 the FRONTFLIP ones. Flips
            // are only entered while gripping, so an award needs a grab flag.
            if (_characterTargetRot.z < 30f)
            {
                Debug.Log("front flip");
                if (GlobalVariables.mb_isGrabLeft)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.BACKFLIP_ON_BOARD_GRIP_LEFT);
                }

                if (GlobalVariables.mb_isGrabRight)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.BACKFLIP_ON_BOARD_GRIP_RIGHT);
                }
                isFlip = false;
            }

            if (_characterTargetRot.z > 320f)
            {
                isFlip = false;
                Debug.Log("Back Flip");
                if (GlobalVariables.mb_isGrabLeft)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FRONTFLIP_ON_BOARD_GRIP_LEFT);
                }

                if (GlobalVariables.mb_isGrabRight)
                {

                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FRONTFLIP_ON_BOARD_GRIP_RIGHT);
                }
            }

        }

        // The same arm-then-award scheme on yaw. Either finishing side awards the left or right
        // grip full rotate, or FULL_ROTATE_ON_AIR when no grab is held.
        if (!isRotate)
        {
            if (_characterTargetRot.y > 210f && _characterTargetRot.y < 225f)
            {
                isRotate = true;
            }
        }
        else
        {
            if (_characterTargetRot.y < 30f)
            {
                Debug.Log("Rotate Right");
                isRotate = false;

                //for Left -->
                if (GlobalVariables.mb_isGrabLeft)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_BOARD_GRIP_LEFT);
                }
                //for Right -->
                else if (GlobalVariables.mb_isGrabRight)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_BOARD_GRIP_RIGHT);
                }
                else
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_AIR);
                }

            }

            if (_characterTargetRot.y > 320f)
            {
                Debug.Log("Rotate Left");
                isRotate = false;

                //for Left -->
                if (GlobalVariables.mb_isGrabLeft)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_BOARD_GRIP_LEFT);
                }
                //for Right -->
                else if (GlobalVariables.mb_isGrabRight)
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_BOARD_GRIP_RIGHT);
                }
                else
                {
                    GameManager.Instance.EnableOtherTextEffects(e_StuntType.FULL_ROTATE_ON_AIR);
                }
            }
        }
       
    }

	/// <summary>
	/// Landing with the parent's yaw more than 30 degrees off straight plays JUMP first, then
	/// skating after 0.5 s. The Invoke is by name, so the string must match the method.
	/// </summary>
	void CheckToPlayHitAnimation()
	{
		Vector3 characterAngle = _CharacerParent.localEulerAngles;
		if (characterAngle.y > 30 && characterAngle.y < 330)
		{
			AnimationToPlay(e_CHAR_ANIMATION_STATE.JUMP);
			Invoke("PlaySkateAnimation", 0.5f);
		}
		else
			PlaySkateAnimation();
	}
   

    void PlaySkateAnimation()
    {
        // The delayed Invoke can fire after the game has left PLAYING, so it does nothing then.
        if (GlobalVariables.mGameState != eGAMESTATE.PLAYING)
            return;

        SoundManager.staticscript_soundMgr.Skate(true);
        AnimationToPlay(e_CHAR_ANIMATION_STATE.SKATE);
    }

    /// <summary>
    /// Runs once per Update before the lean is recalculated, so the lean applied here is last
    /// frame's value. Yaw and roll are eased only on the ground.
    /// </summary>
    void ResetCharacterRotation()
    {
        Vector3 _characterTargetRot = _CharacerParent.localEulerAngles;
      
		//y-axis
		if (_characterTargetRot.y % 360.0f != 0.0f && GlobalVariables.mb_isGrounded)
        {
            float _fRotaionAngle = 0f;
            if (_characterTargetRot.y > 180f)
            {
				_fRotaionAngle = 360f;
            }
            else
            {
				_fRotaionAngle = 0f;
			}

            // Eases towards whichever of 0 or 360 is nearer. At 60 fps, 90 becomes 88.5 in one
            // frame.
            _characterTargetRot.y = Mathf.Lerp(_characterTargetRot.y, _fRotaionAngle, Time.deltaTime);
        }

        //z-axis
        if (_characterTargetRot.z % 360.0f != 0.0f )
        {
            float _fRotaionAngle = 0f;
            if (GlobalVariables.mb_isGrounded)
            {
                // Grounded with roll between 75 and 285 means landing upside down. It zeroes all
                // angles and fails the level.
                if (_characterTargetRot.z < 285f && _characterTargetRot.z > 75f)
                {
                    _characterTargetRot.z = 0;
                    _characterTargetRot.x = 0;
                    _characterTargetRot.y = 0;

                    AnimationToPlay(e_CHAR_ANIMATION_STATE.LEVEL_FAILED);
                    GameManager.Instance.LevelFailed("Oops! you have falldown. Be stable and try again.");

                }
                else  if (_characterTargetRot.z % 360.0f != 0.0f)
                {
					if (_characterTargetRot.z < 330f && _characterTargetRot.z > 30f)
					{
						AnimationToPlay(e_CHAR_ANIMATION_STATE.JUMP);
            }
					_fRotaionAngle = _characterTargetRot.z > 180f ? 360f : 0f;
					_characterTargetRot.z = Mathf.Lerp(_characterTargetRot.z, _fRotaionAngle, Time.deltaTime);
				}
            }
         }

        Vector3 _characterObjTargetRot = _CharacterObj.localEulerAngles;
        float _fLeanSpeed = 5f;

        float xVelocity = 0f;
        // Lean -15, 15 or 0 becomes a yaw target of 105, 75 or 90. The field is overwritten by
        // Update before its next use. xVelocity restarts at 0 on every call.
        valueForXLean = 90f - valueForXLean;
        _characterObjTargetRot.y = Mathf.SmoothDampAngle(_characterObjTargetRot.y, valueForXLean, ref xVelocity, Time.deltaTime * _fLeanSpeed);
        _CharacterObj.localEulerAngles = _characterObjTargetRot;

        _CharacerParent.localEulerAngles = _characterTargetRot;
    }

	/// <summary>
	/// Does nothing if the shared state already equals mState. Any state other than SKATE stops the
	/// skate sound, which only PlaySkateAnimation starts. States missing from the switch send 0,
	/// the same as IDLE.
	/// </summary>
	public void AnimationToPlay(e_CHAR_ANIMATION_STATE mState)
	{
		if (mState == GlobalVariables.mCharAnimation)
			return;

		GlobalVariables.mCharAnimation = mState;
		if (mState != e_CHAR_ANIMATION_STATE.SKATE)
		{
			SoundManager.staticscript_soundMgr.Skate(false);
		}

		int mAnimation = 0;

		switch (mState)
		{
			case e_CHAR_ANIMATION_STATE.IDLE:
				mAnimation = 0;
				break;
			case e_CHAR_ANIMATION_STATE.GRAB_LEFT:
				mAnimation = 2;
				break;
			case e_CHAR_ANIMATION_STATE.GRAB_RIGHT:
				mAnimation = 3;
				break;
			case e_CHAR_ANIMATION_STATE.JUMP:
				mAnimation = 5;
				break;
			case e_CHAR_ANIMATION_STATE.LEVEL_FAILED:
				mAnimation = 6;
				break;
			case e_CHAR_ANIMATION_STATE.SKATE:
				mAnimation = 1;
				break;

			case e_CHAR_ANIMATION_STATE.PUSH:
				mAnimation = 8;
				break;
			case e_CHAR_ANIMATION_STATE.JUMP_TIME:
				GameManager.Instance.EnableAirTimeTextEffects();
				mAnimation = 4;
				break;

			case e_CHAR_ANIMATION_STATE.RAMP_HIT:
				mAnimation = 7;
				break;
		}

		// The trigger plus SkateValue pair is read by the Animator controller to pick the clip.
		_SelfAnim.SetTrigger("Skate");
		_SelfAnim.SetInteger("SkateValue", mAnimation);
	}
	
	/// <summary>
	/// detect collision of character mesh
	/// </summary>
	/// <param name="_col">Collider object of character collider</param>
    void OnTriggerEnter(Collider _col)
    {
        // PassThrough is checked on its own; the chain below starts fresh at Coins.
        if (_col.gameObject.tag == "PassThrough")
        {	
            GameManager.Instance.OnCharacterEntryPassThrough();
            Destroy(_col.gameObject);
        }

        if (_col.gameObject.tag == "Coins")
        {
            GameManager.Instance.OnCoinHit(e_PARTICLE_TAG.PARTICLE_COINOGETS,_col.gameObject.transform.position, _col.gameObject.transform.rotation);
			// The coin's parent is destroyed, so a coin collider needs a parent object.
			Destroy(_col.transform.parent.gameObject);
        }

        else if (_col.gameObject.tag == "WrongDirection")
        {
            GameManager.Instance.OnWrongDirectionMovement();
            Destroy(_col.gameObject);
        }

        else if (_col.gameObject.tag == "DestinationPoint")
        {
            Debug.Log("Destination Point");
            // This trigger is neither disabled nor destroyed, so entering it again calls
            // LevelCompleted again.
            GameManager.Instance.LevelCompleted();
        }

        else if (_col.gameObject.tag == "Circle")
		{
			// Disabling the collider makes this trigger fire once while leaving the object in
			// place.
			_col.enabled = false;
            GameManager.Instance.OnCircleTriggerEnter(_col.gameObject.transform.position, _col.gameObject.transform.rotation);
        }

		else if (_col.gameObject.tag == "CircleCamera")
		{
			_col.enabled = false;
			GameManager.Instance.OnAnimationShowTrigger();
		}
		
		else if (_col.gameObject.tag == "FollowDirectionTrigger")
		{
			_col.enabled = false;
			GameManager.Instance.OnDirectionCorrectTrigger();
		}
    }  
}
