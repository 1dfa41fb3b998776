using UnityEngine;

/// <summary>
/// Drives the player from the mouse position and moves the CharacterController once per frame. It
/// keeps the jump, wind, bounce pad, knockback, death and end-of-level states in step with
/// PlayerStatus.State, and places the follow camera and the ground shadow.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
/// <summary>
/// Player's movement controller.
/// Manages the current state of the player (jump, blow, walk...), as well as the camera position.
/// </summary>
public class ControllerManager : MonoBehaviour
{
  /////////////////////////////////////
  // Configuration
  /////////////////////////////////////
  // Check if the player is moving
  private bool mIsMoving;

  // The direction towards which the player is pointing the arrow keys
  // i.e. the local Z and X axis seen from the camera
  private Vector3 mForwardVector;
  /// <summary>
  /// This is mForwardVector turned 90 degrees about Y, so a forward of (0,0,1) gives a right of
  /// (1,0,0). Both are computed once in Awake, so the controls do not follow later camera turns.
  /// </summary>
  private Vector3 mRightVector;

  // The pivot point of the camera
  private Transform mMainCameraTransform;

  // The speed of the player is smoothed when the user is pressing
  // the arrow keys. mCurrentDirection, mTargetSpeed, and mCurrentSpeed
  // store the actual smoothed data.
  private Vector3 mCurrentDirection = new Vector3();
  /// <summary>
  /// This is in the 0..1 range after the response curve in UpdateDirection. mCurrentSpeed moves
  /// toward it each frame.
  /// </summary>
  private float mTargetSpeed;
  private float mCurrentSpeed;

  // The layers hit by the ground raycast
  private int mGroundLayerMask;

  /// <summary>
  /// Clamped to 0..1 in Awake and used as the Lerp factor per frame. A value of 1 jumps straight to
  /// the target speed, and 0 never moves off the current speed.
  /// </summary>
  public float speedSmoothing = 1.0f;
  public float cameraSmoothing = 2.0f;
  public float jumpHeight = 3.0f;

  /// <summary>
  /// Horizontal world speed at full input. A move is mCurrentSpeed * step * direction per second.
  /// </summary>
  public float step = 8.0f;

  /// <summary>
  /// Below this height above the ground the shadow shrinks from full size to nothing. Between this
  /// value and softShadowLimit it grows back from 0 to twice the size. This value must stay below
  /// softShadowLimit, or the second Lerp divides by zero or a negative number.
  /// </summary>
  public float blackShadowLimit = 10.0f;
  public float softShadowLimit = 100.0f;

  /////////////////////////////////////
  // Singleton
  /////////////////////////////////////
  private static ControllerManager mInstance;
  public static ControllerManager Instance
  {
    get
    {
      // This path only runs if the getter is read before Awake has assigned mInstance.
      if (mInstance == null)
      {
        mInstance = new ControllerManager();
      }

      return mInstance;
    }
  }


  /////////////////////////////////////
  // Accessors
  /////////////////////////////////////
  private float mCameraTargetHeight;

  // Character controller
  private CharacterController mController;

  /// <summary>
  /// True if the character is walking on the ground, false otherwise (jump, fall)
  /// </summary>
  public bool IsGrounded
  {
    get
    {
      // This only reflects the flags from the most recent mController.Move call, so it is one
      // frame behind any new move.
      return ((mController.collisionFlags & CollisionFlags.Below) != 0);
    }
  }

  /// <summary>
  /// Height of the ground below the player
  /// </summary>
  [HideInInspector]
  public float mGroundHeight;

  [HideInInspector]
  public Vector3 mGroundNormal;


  /////////////////////////////////////
  // GameObject specific instances
  /////////////////////////////////////
  // The shadow below the player for gameplay reference
  private Transform mShadowTransform;
  private Renderer mShadowRenderer;
  /// <summary>
  /// The shadow's up axis as it was at start. UpdateShadowHeight rotates from this axis to the
  /// ground normal each frame.
  /// </summary>
  private Vector3 mShadowUp;

  // Animation managers
  private Animation mAnimation;

  /// <summary>
  /// Used to regulate animations
  /// </summary>
  private bool mJumpingReachedApex;
  private bool mJumping;


  /// <summary>
  /// The gravity applied to the player when jumping as in "rise/fall according to this"
  /// </summary>
  private Vector3 mGravitySpeed;

  /// <summary>
  /// The gravity applied to the player when jumping as in "horizontal force caused by sushi blowe"
  /// </summary>
  private Vector3 mExternalForce;

  /// <summary>
  /// The gravity applied to the player when jumping as in "jump modificator caused by sushi blowe"
  /// </summary>
  private Vector3 mJumpModificator;

  /// <summary>
  /// Expose gravity to scripts
  /// </summary>
  public Vector3 GravitySpeed
  {
    get { return mGravitySpeed; }
  }

  /// <summary>
  /// 32 entries, four per jump kind. Per kind, phase 1 is the take-off, phase 2 the rise, phase 3
  /// the apex and phase 4 the fall. Index = 4 * kind + phase - 1. Wind kinds start at 12, and death
  /// uses 28..31.
  /// </summary>
  AnimationState[] mJumpAnimationList;
  AnimationState[] mWindJumpAnimation;
  AnimationState[] mBigJumpAnimation;
  AnimationState mStartAnimation;
  AnimationState mEndAnimation;
  /// <summary>
  /// gravity.y is expected to be positive. It is subtracted from the vertical speed and also used
  /// under a square root in CalculateJumpSpeed.
  /// </summary>
  public Vector3 gravity;

  private int mLastGroundType;
  public Vector3 cameraOffset;
  public AudioClip[] normalJump;
  public AudioClip[] woodJump;
  public AudioClip[] superJump;
  public AudioClip[] fallingWoodJump;
  public AudioClip audioEnd;

  public AudioClip windJump;

  private int mBlowAnimation;

  /// <summary>
  /// The height of the last landing that differed by more than 0.2. The camera uses it to avoid
  /// dipping after a jump back onto the same level.
  /// </summary>
  private float mLastHeight;

  /// <summary>
  /// Per-axis multiplier for the jump speed from a bounce pad. It is set by the Jumper contact or
  /// by SetJumpFactor.
  /// </summary>
  private Vector3 mJumpFactor; // Square jumper

  public bool willEnd;
  public ParticleEmitter finalSushi;


  /////////////////////////////////////
  // Initialisation
  /////////////////////////////////////
  void Awake()
  {
    willEnd = false;
    // Makes the first Update run the intro sequence exactly once.
    loading = true;

    // Ensure singleton unicity
    if (mInstance != null && mInstance != this)
    {
      Debug.Log("ControllerManager : ERROR, an instance already exist");
      Destroy(gameObject);
      return;
    }

    mInstance = this;

    // Player is statically setup to not be moving
    mIsMoving = false;

    // Caches the main pivot of the camera, as this is the reference from which the horizontal controls will operate
    mMainCameraTransform = Camera.main.transform;

    // Setup the camera-based references to left/right/top/bottom controls
    mForwardVector = mMainCameraTransform.TransformDirection(Vector3.forward);
    // Flattened onto the ground plane, so a tilted camera does not give the character any vertical
    // movement.
    mForwardVector.y = 0;
    mForwardVector = mForwardVector.normalized;
    mRightVector = new Vector3(mForwardVector.z, 0, -mForwardVector.x);

    // Initialise the speed related elements
    // Start facing the camera, so the first LookRotation has a non-zero vector.
    mCurrentDirection = -mForwardVector;
    mTargetSpeed = 0.0f;
    mCurrentSpeed = 0.0f;
    speedSmoothing = Mathf.Clamp(speedSmoothing, 0.0f, 1.0f);

    // Initialise state
    mGroundHeight = transform.position.y;
    // The ground raycast only hits objects on the Ground or Water layers.
    mGroundLayerMask = 1 << LayerMask.NameToLayer("Ground");
    mGroundLayerMask |= 1 << LayerMask.NameToLayer("Water");
    mGroundNormal = new Vector3();

    mJumpingReachedApex = false;
    mJumping = false;


    mGravitySpeed = Vector3.zero;

    mExternalForce = Vector3.zero;

    mJumpModificator = Vector3.zero;

    // Caches the controller
    mController = (CharacterController)GetComponent(typeof(CharacterController));

    // Look for a shadow
    mShadowTransform = this.transform.Find("Shadow");
    mShadowRenderer = null;

    if (mShadowTransform != null)
    {
      mShadowRenderer = mShadowTransform.renderer;
      if (mShadowRenderer == null)
      {
        mShadowRenderer = (Renderer)mShadowTransform.GetComponentInChildren(typeof(Renderer));
      }

      mShadowUp = mShadowTransform.up;
    }

    mAnimation = animation;
    if (mAnimation == null)
    {
      mAnimation = (Animation)this.gameObject.GetComponentInChildren(typeof(Animation));
    }

    if (mAnimation == null)
    {
      Debug.Log("PlayerStatus : ERROR, can't find any Animation Component");
    }

    mJumpAnimationList = new AnimationState[32];
    mJumpAnimationList[0] = mAnimation["normal1"];	//Ascending sequence phase 1 normal
    mJumpAnimationList[1] = mAnimation["normal2"];	//Ascending sequence phase 2 normal
    mJumpAnimationList[2] = mAnimation["normal3"];	//Descending sequence phase 3 normal
    mJumpAnimationList[3] = mAnimation["normal4"];	//Descending sequence phase 4 normal

    mJumpAnimationList[4] = mAnimation["salto11"];	//Ascending sequence phase 1 salto1
    mJumpAnimationList[5] = mAnimation["salto12"];	//Ascending sequence phase 2 salto1
    mJumpAnimationList[6] = mAnimation["salto13"];	//Descending sequence phase 3 salto1
    mJumpAnimationList[7] = mAnimation["salto14"];	//Descending sequence phase 4 salto1

    mJumpAnimationList[8] = mAnimation["salto21"];	//Ascending sequence phase 1 salto2
    mJumpAnimationList[9] = mAnimation["salto22"];	//Ascending sequence phase 2 salto2
    mJumpAnimationList[10] = mAnimation["salto23"];	//Descending sequence phase 3 salto2
    mJumpAnimationList[11] = mAnimation["salto24"];	//Descending sequence phase 4 salto2

    mJumpAnimationList[12] = mAnimation["vrilleg1"];	//Ascending sequence phase 1 rolll fall left wind
    mJumpAnimationList[13] = mAnimation["vrilleg2"];	//Ascending sequence phase 2 rolll fall left wind
    mJumpAnimationList[14] = mAnimation["vrilleg3"];	//Descending sequence phase 3 rolll fall left wind
    mJumpAnimationList[15] = mAnimation["vrilleg4"];	//Descending sequence phase 4 rolll fall left wind

    mJumpAnimationList[16] = mAnimation["vrilled1"];	//Ascending sequence phase 1 rolll fall right wind
    mJumpAnimationList[17] = mAnimation["vrilled2"];	//Ascending sequence phase 2 rolll fall right wind
    mJumpAnimationList[18] = mAnimation["vrilled3"];	//Descending sequence phase 3 rolll fall right wind
    mJumpAnimationList[19] = mAnimation["vrilled4"];	//Descending sequence phase 4 rolll fall right wind

    mJumpAnimationList[20] = mAnimation["lateralg1"];	//Ascending sequence phase 1 lateral fall left wind
    mJumpAnimationList[21] = mAnimation["lateralg2"];	//Ascending sequence phase 2 lateral fall left wind
    mJumpAnimationList[22] = mAnimation["lateralg3"];	//Descending sequence phase 3 lateral fall left wind
    mJumpAnimationList[23] = mAnimation["lateralg4"];	//Descending sequence phase 4 lateral fall left wind

    mJumpAnimationList[24] = mAnimation["laterald1"];	//Ascending sequence phase 1 lateral fall right wind
    mJumpAnimationList[25] = mAnimation["laterald2"];	//Ascending sequence phase 2 lateral fall right wind
    mJumpAnimationList[26] = mAnimation["laterald3"];	//Descending sequence phase 3 lateral fall right wind
    mJumpAnimationList[27] = mAnimation["laterald4"];	//Descending sequence phase 4 lateral fall right wind

    mJumpAnimationList[28] = mAnimation["death1"];		//Ascending sequence phase 1 death fall
    mJumpAnimationList[29] = mAnimation["death2"];		//Ascending sequence phase 2 death fall
    mJumpAnimationList[30] = mAnimation["death3"];		//Descending sequence phase 3 death fall
    mJumpAnimationList[31] = mAnimation["death4"];		//Descending sequence phase 4 death fall	

    mWindJumpAnimation = new AnimationState[2];
    mWindJumpAnimation[0] = mAnimation["rollvg"];
    mWindJumpAnimation[1] = mAnimation["rollvd"];

    mBigJumpAnimation = new AnimationState[2];
    mBigJumpAnimation[0] = mAnimation["rollav"];
    mBigJumpAnimation[1] = mAnimation["rollar"];

    mStartAnimation = mAnimation["begin"];
    mEndAnimation = mAnimation["end"];

    // This is the default for any clip whose wrap mode Start does not set. The clip holds its last
    // frame instead of snapping back.
    mAnimation.wrapMode = WrapMode.ClampForever;
  }

  void Start()
  {
    mWindJumpAnimation[0].wrapMode = WrapMode.Loop;
    mWindJumpAnimation[1].wrapMode = WrapMode.Loop;

    mBigJumpAnimation[0].wrapMode = WrapMode.Loop;
    mBigJumpAnimation[1].wrapMode = WrapMode.Loop;

    mStartAnimation.wrapMode = WrapMode.Once;

    // The 28 non-death entries: even indices (phase 1 and 3) play once. Odd indices (phase 2 and
    // 4) go on layer -1, so the one-shot clips on the default layer blend over them.
    for (int i = 0; i < 28; i++)
    {
      if (i % 2 == 0)
      {
        mJumpAnimationList[i].wrapMode = WrapMode.Once;
      }
      else
      {
        mJumpAnimationList[i].layer = -1;
      }
    }

    // Death clips are set up by hand and play at 0.3 speed. The final fall clip (31) clamps so the
    // body stays in its last pose.
    mJumpAnimationList[28].layer = -1;
    mJumpAnimationList[29].wrapMode = WrapMode.Once;
    mJumpAnimationList[30].layer = -1;
    mJumpAnimationList[31].wrapMode = WrapMode.ClampForever;

    mJumpAnimationList[28].speed = .3f;
    mJumpAnimationList[29].speed = .3f;
    mJumpAnimationList[30].speed = .3f;
    mJumpAnimationList[31].speed = .3f;
  }


  /////////////////////////////////////
  // Methods
  /////////////////////////////////////
  private void UpdateDirection()
  {
    Debug.Log(Input.mousePosition);
    // Modify the direction according to the controls and the camera's top vector
    Vector3 vDirection = Input.mousePosition;
    // Maps the mouse position to -1..1 around the screen centre. On an 800-wide screen, x = 600
    // gives 600 / 400 - 1 = 0.5. After the doubling below that becomes 1.0, so half the way to the
    // edge already counts as full input.
    vDirection.x = vDirection.x / ((float)Screen.width / 2);
    vDirection.x = vDirection.x - 1;

    vDirection.y = vDirection.y / ((float)Screen.height / 2);
    vDirection.y = vDirection.y - 1;

    Debug.Log(vDirection);
    vDirection *= 2.0f;

    // Manage player related components manipulation
    mIsMoving = Mathf.Abs(vDirection.x) > 0.1f || Mathf.Abs(vDirection.y) > 0.1f;

    if (mIsMoving)
    {
      Vector3 controlledVector = vDirection.x * mRightVector + vDirection.y * mForwardVector;

      // The direction is normalized. How far the mouse is from the centre only affects speed, not
      // heading.
      mCurrentDirection = controlledVector.normalized;

      // Caps the player's speed to 1.0f while the directional pad has been fully pressed
      // Notes : Magnitude calculates the length of the vector. That is it allows the computation
      //         of this formula : 
      //         magnitude = sqrt(Mathf.Pow(v.x, 2) + Mathf.Pow(v.y, 2) + Mathf.Pow(v.z, 2));
      mTargetSpeed = Mathf.Min(controlledVector.magnitude, 1.0f);

      // Two-segment response curve. Inputs up to 0.4 map to 0..0.25 for fine control, and 0.4..1
      // map to 0.25..1. For example, 0.2 gives 0.125 and 0.7 gives 0.25 + 0.75 * 0.5 = 0.625.
      if (mTargetSpeed < 0.4f)
      {
        mTargetSpeed = Mathf.Lerp(0, 0.25f, mTargetSpeed / 0.4f);
      }
      else
      {
        mTargetSpeed = Mathf.Lerp(0.25f, 1.0f, (mTargetSpeed - 0.4f) / 0.6f);
      }
    }
    else
    {
      mTargetSpeed = 0.0f;
    }

    // Smoothly changes the speed towards the target speed
    mCurrentSpeed = Mathf.Lerp(mCurrentSpeed, mTargetSpeed, speedSmoothing);
  }

  private void UpdateGroundHeight()
  {
    // Updates the height of the ground below the player (for gameplay purposes)
    RaycastHit hitInfo = new RaycastHit();
    Vector3 pos = transform.position;
    // The ray starts 2 units above the feet, so ground slightly above the player's pivot (a slope,
    // a step) is still found. If nothing is hit within 1000 units, the previous height and normal
    // are kept.
    pos.y += 2;

    if (Physics.Raycast(pos, -Vector3.up, out hitInfo, 1000, mGroundLayerMask))
    {
      mGroundHeight = hitInfo.point.y;
      mGroundNormal = hitInfo.normal;
    }
  }

  private void UpdateCameraPosition()
  {
    // Update the camera and shadow position for gameplay needs
    Vector3 cameraTargetPos = transform.position;

    cameraTargetPos += cameraOffset;
    // The default camera height follows the ground, not the player, so a normal jump does not move
    // the camera up and down.
    mCameraTargetHeight = mGroundHeight + cameraOffset.y;


    // When in water or dead, the camera locks to ground height plus the offset.
    if (PlayerStatus.Instance.State == (int)PLAYER_STATE.IN_WATER ||
        PlayerStatus.Instance.State == (int)PLAYER_STATE.DEAD)
    {
      cameraTargetPos.y = mGroundHeight + cameraOffset.y;
    }
    else if (transform.position.y > mGroundHeight + cameraOffset.y && transform.position.y > mLastHeight + cameraOffset.y)
    {
      // Caps the camera lift to avoid "wall" clipping problems
      if (cameraTargetPos.y - transform.position.y < cameraOffset.y / 2f)
      {
        cameraTargetPos.y = transform.position.y + cameraOffset.y / 2f;
        mCameraTargetHeight = transform.position.y + cameraOffset.y / 2f;
      }
      else
      {
        mCameraTargetHeight = transform.position.y + cameraOffset.y;
        cameraTargetPos.y = Mathf.Lerp(mMainCameraTransform.position.y, mCameraTargetHeight, 0.5f);
      }
    }
    else if (transform.position.y + 0.2f > mLastHeight && mLastHeight > mGroundHeight)
    {
      //Inertie camera for ascending part after a slope
      mCameraTargetHeight = mLastHeight + cameraOffset.y;
      // After landing higher than the current ground reading (for example at the top of a slope),
      // the camera holds at the last landing height. This keeps it from dropping back to the lower
      // ground.
      cameraTargetPos.y = Mathf.Lerp(mMainCameraTransform.position.y, mCameraTargetHeight, Time.deltaTime * cameraSmoothing * 2.0f);
    }
    else
    {
      // The target only ever rises here. When the player falls, the camera eases down through the
      // Lerp toward a target that stays the same.
      if (transform.position.y + cameraOffset.y / 3f > mCameraTargetHeight)
        mCameraTargetHeight = transform.position.y + cameraOffset.y / 3f;

      cameraTargetPos.y = Mathf.Lerp(mMainCameraTransform.position.y, mCameraTargetHeight, Time.deltaTime * cameraSmoothing * 2.0f);
    }

    mMainCameraTransform.position = cameraTargetPos;
  }


  private void ApplyGravity()
  {
    // The phase clip is chosen from the state every frame: the phase 4 fall after the apex, the
    // phase 2 rise before it. States whose case is empty keep whatever clip is already playing.
    if (mJumpingReachedApex)
    {
      switch (PlayerStatus.Instance.State)
      {
        case (int)PLAYER_STATE.ENNEMI_HIT:

          // The death fall replays until clip 30 has finished once. After that, it is left on its
          // last frame.
          if (mJumpAnimationList[30].normalizedTime < 1.0f)
            mAnimation.Play(mJumpAnimationList[30].name);

          break;

        case (int)PLAYER_STATE.BLOWED:
          break;

        case (int)PLAYER_STATE.BLOWED_END:
          // Wind clip index = 12 + 4 * mBlowAnimation + phase offset. Blow 0 gives 12..15 (left)
          // and blow 1 gives 16..19 (right).
          mAnimation.Play(mJumpAnimationList[12 + mBlowAnimation * 4 + 3].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION:
          mAnimation.Play(mJumpAnimationList[7].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_END:
          mAnimation.Play(mJumpAnimationList[7].name);
          break;

        case (int)PLAYER_STATE.BIG_JUMP:
          break;

        default:
          mAnimation.Play(mJumpAnimationList[3].name);
          break;
      }
    }
    else
    {
      switch (PlayerStatus.Instance.State)
      {
        case (int)PLAYER_STATE.ENNEMI_HIT:

          if (mJumpAnimationList[30].normalizedTime < 1.0f)
            mAnimation.Play(mJumpAnimationList[28].name);
          break;

        case (int)PLAYER_STATE.BLOWED:
          break;

        case (int)PLAYER_STATE.BLOWED_END:
          mAnimation.Play(mJumpAnimationList[12 + mBlowAnimation * 4 + 1].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION:
          mAnimation.Play(mJumpAnimationList[5].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_END:
          mAnimation.Play(mJumpAnimationList[5].name);
          break;

        case (int)PLAYER_STATE.BIG_JUMP:
          break;

        default:
          mAnimation.Play(mJumpAnimationList[1].name);
          break;
      }
    }

    // The apex is the first frame the vertical speed is no longer positive after a jump. The phase
    // 3 clip is triggered once there.
    if (mJumping && !mJumpingReachedApex && mGravitySpeed.y <= 0.0f)
    {
      mJumpingReachedApex = true;

      switch (PlayerStatus.Instance.State)
      {
        case (int)PLAYER_STATE.ENNEMI_HIT:
          mAnimation.Play(mJumpAnimationList[29].name);
          break;

        case (int)PLAYER_STATE.BLOWED:
          break;

        case (int)PLAYER_STATE.BLOWED_END:
          mAnimation.Play(mJumpAnimationList[12 + mBlowAnimation * 4 + 2].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION:
          mAnimation.Play(mJumpAnimationList[6].name);
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_END:
          mAnimation.Play(mJumpAnimationList[6].name);
          break;

        case (int)PLAYER_STATE.BIG_JUMP:
          break;

        default:
          mAnimation.Play(mJumpAnimationList[2].name);
          break;
      }
    }

    // Landing requires a ground contact, a jump in progress, the apex already passed and no upward
    // speed. Touching a wall or ceiling while rising does not end the jump.
    if (IsGrounded && mJumping && mJumpingReachedApex && mGravitySpeed.y <= 0.0f)
    {
      if (Mathf.Abs(transform.position.y - mLastHeight) > 0.2f)
      {

        mLastHeight = transform.position.y;
      }

      // All jump speed, including the horizontal part set by a bounce pad, is cleared on landing.
      mGravitySpeed = Vector3.zero;
      mJumping = false;


      switch (PlayerStatus.Instance.State)
      {
        case (int)PLAYER_STATE.LEVEL_FINISHED:
          break;

        case (int)PLAYER_STATE.ENNEMI_HIT:

          mAnimation.Play(mJumpAnimationList[31].name);
          BulbaEffectManager.Instance.PlayDeath();
          // The death is only confirmed on touching down, after the fall animation.
          PlayerStatus.Instance.Kill();

          break;

        case (int)PLAYER_STATE.BLOWED:
          mAnimation.Stop();
          mAnimation.Play(mJumpAnimationList[12 + mBlowAnimation * 4].name);

          // The wind forces only end on landing. Until then, Update keeps adding them to the move.
          PlayerStatus.Instance.EndBlowEffect();
          mExternalForce = Vector3.zero;
          mJumpModificator = Vector3.zero;

          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              // WOOD_COLLAPSE is a one-off set by a Respawn contact. After its sound has played,
              // the ground type saved just before that contact is put back.
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }


          break;

        case (int)PLAYER_STATE.BLOWED_END:
          mAnimation.Play(mJumpAnimationList[12 + mBlowAnimation * 4].name);

          PlayerStatus.Instance.EndEffect();

          BulbaEffectManager.Instance.PlayJump();

          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }


          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION:
          mAnimation.Play(mJumpAnimationList[4].name);

          BulbaEffectManager.Instance.PlayJump();
          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }
          break;

        case (int)PLAYER_STATE.SPECIAL_JUMP_END:
          mAnimation.Play(mJumpAnimationList[4].name);

          BulbaEffectManager.Instance.PlayJump();

          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }

          break;

        case (int)PLAYER_STATE.BIG_JUMP:
          BulbaEffectManager.Instance.PlayJump();
          SuperJumpParticles_orange.Instance.Emit(transform.position);
          SuperJumpParticles_yellow.Instance.Emit(transform.position);
          PlayerStatus.Instance.EndEffect();
          mAnimation.Play(mJumpAnimationList[0].name);

          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }
          break;

        default:
          mAnimation.Play(mJumpAnimationList[0].name);
          BulbaEffectManager.Instance.PlayJump();

          switch (PlayerStatus.Instance.mGroundType)
          {
            case (int)GROUND_TYPE.NORMAL:
              audio.clip = normalJump[Random.Range(0, normalJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD:
              audio.clip = woodJump[Random.Range(0, woodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              break;
            case (int)GROUND_TYPE.WOOD_COLLAPSE:
              audio.clip = fallingWoodJump[Random.Range(0, fallingWoodJump.Length)];
              if (PlayerPrefs.GetInt("FX") == 1)
              {
                audio.Play();
              }
              PlayerStatus.Instance.mGroundType = mLastGroundType;
              break;
          }
          break;
      }
    }
    else
    {
      // Accumulates every frame while not landing, including when already grounded. The sign
      // assumes gravity.y is positive. The vertical speed is only reset to zero when a jump ends.
      mGravitySpeed -= gravity * Time.deltaTime;
    }
  }

  private void ApplyJumping()
  {
    // Jump! But only if the character is grounded and not dead
    if (IsGrounded && PlayerStatus.Instance.State != (int)PLAYER_STATE.ENNEMI_HIT && PlayerStatus.Instance.State != (int)PLAYER_STATE.IN_WATER && PlayerStatus.Instance.State != (int)PLAYER_STATE.DEAD)
    {
      // These states arm a jump that uses the bounce-pad factor on all three axes. Other grounded
      // states do a plain vertical jump.
      if (PlayerStatus.Instance.State == (int)PLAYER_STATE.SPECIAL_JUMP ||
          PlayerStatus.Instance.State == (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION ||
          PlayerStatus.Instance.State == (int)PLAYER_STATE.NEED_BIG_JUMP)
      {
        if (PlayerStatus.Instance.State != (int)PLAYER_STATE.NEED_BIG_JUMP)
        {
          PlayerStatus.Instance.JumpAnimation();
        }
        else
        {
          PlayerStatus.Instance.MakeBigJump();
          mAnimation.Play(mBigJumpAnimation[Random.Range(0, 2)].name);
          audio.clip = superJump[Random.Range(0, superJump.Length)];
          if (PlayerPrefs.GetInt("FX") == 1)
          {
            audio.Play();
          }
        }
        float speed = CalculateJumpSpeed();
        // For example, a factor of (0, 2, 1) turns a jump speed of 7.67 into a vertical speed of
        // 15.3 and a forward speed of 7.67. The factor comes from the last Jumper contact or
        // SetJumpFactor.
        mGravitySpeed.x = mJumpFactor.x * speed;
        mGravitySpeed.y = mJumpFactor.y * speed;
        mGravitySpeed.z = mJumpFactor.z * speed;
      }
      else
      {
        if (PlayerStatus.Instance.State == (int)PLAYER_STATE.SPECIAL_JUMP_END)
        {
          PlayerStatus.Instance.EndEffect();
        }

        mGravitySpeed.y = CalculateJumpSpeed();
      }

      // Re-arms apex detection, so the next frame of ApplyGravity treats this as a new rise.
      mJumpingReachedApex = false;
      mJumping = true;
    }
  }

  private float CalculateJumpSpeed()
  {
    // see http://hyperphysics.phy-astr.gsu.edu/hbase/vertr.html
    return Mathf.Sqrt(2 * jumpHeight * gravity.y);
  }

  private void UpdateShadowHeight()
  {
    float distToGround = transform.position.y - Instance.mGroundHeight;

    Vector3 localPosition = Vector3.zero;
    // The shadow is a child of the player. Its local offset cancels the player's height so it sits
    // 0.01 above the ground, which keeps it from clipping into the ground.
    localPosition.y = Instance.mGroundHeight + 0.01f - transform.position.y;

    Vector3 scale = Vector3.one;

    if (distToGround < blackShadowLimit && PlayerStatus.Instance.State != (int)PLAYER_STATE.DEAD)
    {
      mShadowRenderer.enabled = true;
      // Close range: at a distance of 5 with a limit of 10, the scale is 0.5. At the ground the
      // scale is 1.
      scale *= Mathf.Lerp(1.00f, 0.0f, distToGround / blackShadowLimit);
    }
    else if (distToGround < softShadowLimit && PlayerStatus.Instance.State != (int)PLAYER_STATE.DEAD)
    {
      mShadowRenderer.enabled = true;
      // Far range: with limits 10 and 100, a distance of 55 gives a scale of 1.0. It reaches 2 at
      // the soft limit, and beyond that the shadow is hidden.
      scale *= Mathf.Lerp(0.0f, 2.0f, (distToGround - blackShadowLimit) / (softShadowLimit - blackShadowLimit));
    }
    else
    {
      mShadowRenderer.enabled = false;
    }

    switch (PlayerStatus.Instance.State)
    {
      case (int)PLAYER_STATE.DEAD:
        mShadowRenderer.enabled = false;
        break;

      case (int)PLAYER_STATE.LEVEL_FINISHED:
        mShadowRenderer.enabled = false;
        break;
    }

    mShadowTransform.localPosition = localPosition;
    mShadowTransform.localScale = scale;
    // Aligns the shadow with the slope under the player, using the normal from the last ground
    // raycast.
    mShadowTransform.rotation = Quaternion.FromToRotation(mShadowUp, -mGroundNormal);
  }


  /////////////////////////////////////
  // Other scripts interactions
  /////////////////////////////////////
  public void AddBlowForce(Vector3 blowDirection, float power, Vector3 distanceFromCenter)
  {
    // A gust lifts the player at half a normal jump speed. The sideways push is power times the
    // jump speed, so with a power of 2 it is twice as fast as a jump.
    mGravitySpeed = Vector3.up / 2;
    mGravitySpeed *= CalculateJumpSpeed();

    mExternalForce = blowDirection * power;
    mExternalForce *= CalculateJumpSpeed();

    // An extra drift that Update decays each frame while the player is caught by the wind.
    mJumpModificator = distanceFromCenter;

    mJumpingReachedApex = false;
    mJumping = true;

    mBlowAnimation = Random.Range(0, 2);
    // The roll clip plays faster for stronger gusts.
    mWindJumpAnimation[mBlowAnimation].speed = power;

    mAnimation.Stop();
    mAnimation.Play(mWindJumpAnimation[mBlowAnimation].name);

    audio.clip = windJump;
    if (PlayerPrefs.GetInt("FX") == 1)
    {
      audio.Play();
    }
  }

  public void SetJumpFactor(Vector3 jumpFactor)
  {
    mJumpFactor = jumpFactor;
  }

  public void OnControllerColliderHit(ControllerColliderHit hit)
  {
    if (hit.gameObject.CompareTag("Ennemi"))
    {
      // Knockback: the player is pushed straight away from the enemy at full jump speed, upward
      // part included.
      mGravitySpeed = transform.position - hit.gameObject.transform.position;
      mGravitySpeed.Normalize();
      mGravitySpeed *= CalculateJumpSpeed();

      PlayerStatus.Instance.EnnemiHit();

      Bang.Instance.Play(hit.gameObject.transform.position, transform.position.y + 1f);
      BangParticles.Instance.Emit(hit.gameObject.transform.position, transform.position.y + 0.5f);

      audio.clip = woodJump[Random.Range(0, woodJump.Length)];
      if (PlayerPrefs.GetInt("FX") == 1)
      {
        audio.Play();
      }
    }
    else
      if (hit.gameObject.CompareTag("Respawn"))
      {
        PlayAndHide script = (PlayAndHide)hit.gameObject.GetComponent(typeof(PlayAndHide));
        script.Play();

        // Saves the current ground type so that the landing code can restore it after the one-shot
        // WOOD_COLLAPSE sound.
        mLastGroundType = PlayerStatus.Instance.mGroundType;
        PlayerStatus.Instance.mGroundType = (int)GROUND_TYPE.WOOD_COLLAPSE;
      }
      else
        if (hit.gameObject.CompareTag("Jumper"))
        {
          // Bounce pads only fire when the contact is more than 0.5 above the pad's pivot, the
          // surface faces mostly up (normal.y > 0.3) and the player is falling. Side hits and hits
          // while rising are ignored.
          if (hit.point.y > hit.transform.position.y + 0.5)
          {
            if (hit.normal.y > 0.3 && mGravitySpeed.y < 0)
            {
              mJumpFactor = ((BigJumper)(hit.gameObject.GetComponent(typeof(BigJumper)))).Play();
              PlayerStatus.Instance.BigJump();
              Speed.Instance.Play();
              Speed2.Instance.Play();
              BlueFilter.Instance.Play();
            }
          }
        }
        else
          if (hit.gameObject.CompareTag("MobilePlatform"))
          {
            ((PlateformMovement)hit.gameObject.GetComponent(typeof(PlateformMovement))).IsWaiting = false;
          }
          else
          if (hit.gameObject.CompareTag("Crow"))
          {
            if (EvilSushiManager.Instance.IsAtEnd == true)
            {
              //this will disable the cube and activate fight
              finalSushi.Emit(15);
              EvilSushiManager.Instance.ColliderHit(hit.collider);
              willEnd = true;
              mAnimation.Play("final");
              Vector3 pos = this.transform.position;
              // The end sequence pins the player at world height 3.
              pos.y = 3;
              this.transform.position = pos;
              this.transform.rotation = Quaternion.identity;
              if (mShadowRenderer != null)
              {
                mShadowRenderer.enabled = false;
              }
            }
          }
  }

  public bool loading;

  void Update()
  {
    // First frame only: the intro animation and effects, and the first landing height for the
    // camera.
    if (loading)
    {
      loading = false;
      StartParticles.Instance.Emit();
      mAnimation.Play(mStartAnimation.name);
      JumpEffectManager.Instance.PlayStart();
      mLastHeight = transform.position.y;
    }

    // Once the end sequence has begun but the end state has not yet been reached, the player is
    // only held at height 3. No input, gravity or camera work happens.
    if (willEnd && PlayerStatus.Instance.State != (int)PLAYER_STATE.LEVEL_FINISHED)
    {
      Vector3 pos = this.transform.position;
      pos.y = 3;
      this.transform.position = pos;
      return;
    }

    if (LevelStatus.Instance.IsWaiting)
    {
      if (mShadowRenderer != null)
      {
        mShadowRenderer.enabled = false;
      }
      return;
    }

    // While paused, all jump and wind motion is discarded. After the pause the player resumes
    // without momentum.
    if (LevelStatus.Instance.IsPaused)
    {
      mJumpingReachedApex = false;
      mJumping = false;
      mGravitySpeed = Vector3.zero;
      mExternalForce = Vector3.zero;
      mJumpModificator = Vector3.zero;
      return;
    }

    if (!willEnd)
    {
      UpdateDirection();
      // Gravity and apex or landing checks run before the new jump. A landing detected this frame
      // can therefore be followed by a jump in the same frame.
      ApplyGravity(); // Make the character fall
      ApplyJumping();
    }
    else
    {
      if (mShadowRenderer != null)
      {
        mShadowRenderer.enabled = false;
      }
      Vector3 pos = this.transform.position;
      pos.y = 3;
      this.transform.position = pos;
    }

    switch (PlayerStatus.Instance.State)
    {
      case (int)PLAYER_STATE.ENNEMI_HIT:

        // Enemy-hit, dead and in-water states ignore steering and only move along the jump speed.
        // Only the enemy-hit case keeps the camera following.
        mController.Move(mGravitySpeed * Time.deltaTime);
        // Updates the camera's position relatively to the player's position
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.DEAD:

        mController.Move(mGravitySpeed * Time.deltaTime);
        break;

      case (int)PLAYER_STATE.IN_WATER:

        mController.Move(mGravitySpeed * Time.deltaTime);
        break;

      case (int)PLAYER_STATE.BLOWED:

        mController.Move((mExternalForce + mGravitySpeed + mJumpModificator) * Time.deltaTime);
        // The drift decays by a fraction dt per frame. At 60 fps it loses about 1.7% each frame,
        // roughly 63% per second.
        mJumpModificator -= mJumpModificator * Time.deltaTime;

        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.BLOWED_END:

        // In the BLOWED_END state the character moves but does not turn toward the direction of
        // motion.
        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);

        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.WAITING_START:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.PAUSED:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.NORMAL:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.LEVEL_FINISHED:
        if (!willEnd)
        {
          // Turn accordingly to the movement
          mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

          mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
          UpdateCameraPosition();
        }
        // The end sound, particles and animation only play while the level is not yet finished.
        // EndGame is also called from here, so once the level reports finished this block is
        // skipped on later frames.
        if (!LevelStatus.Instance.IsFinished)
        {
          if (!willEnd)
          {
            mAnimation.Play(mEndAnimation.name);
            EndParticles.Instance.Emit();
            JumpEffectManager.Instance.PlayEnd();
            audio.clip = audioEnd;
            if (PlayerPrefs.GetInt("FX") == 1)
            {
              audio.Play();
            }
          }
          LevelStatus.Instance.EndGame();
        }
        break;

      case (int)PLAYER_STATE.SPECIAL_JUMP:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.SPECIAL_JUMP_ANIMATION:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.SPECIAL_JUMP_END:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        UpdateCameraPosition();
        break;

      case (int)PLAYER_STATE.BIG_JUMP:
        // Turn accordingly to the movement
        mController.transform.rotation = Quaternion.Slerp(mController.transform.rotation, Quaternion.LookRotation(mCurrentDirection), 0.2f);

        mController.Move((mCurrentSpeed * step * mCurrentDirection + mGravitySpeed) * Time.deltaTime);
        // The roll clips play at a rate tied to the vertical speed: 12 units per second plays them
        // at double speed, and near the apex they slow almost to a stop.
        mAnimation["rollav"].speed = Mathf.Abs(mGravitySpeed.y) / 6;
        mAnimation["rollar"].speed = Mathf.Abs(mGravitySpeed.y) / 6;
        UpdateCameraPosition();
        break;
    }

    // The ground is sampled after the move, so next frame's camera and shadow use the height under
    // the new position.
    if (!willEnd)
    {
      // Updates for gameplay
      UpdateGroundHeight();

      if (mShadowTransform != null)
      {
        UpdateShadowHeight();
      }
    }
  }
}
