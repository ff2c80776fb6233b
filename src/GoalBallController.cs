/*
 * Turns a two-stage touch swipe into a physics kick and reports the shot's outcome to
 * GoalGameController. Update reads the first touch: an upward drag sets an angle point, further
 * movement arms the launch, and release calls KickTheBall with a sideways force from the
 * horizontal travel. While kicked, FixedUpdate applies wind, LateUpdate moves the shadow and turns
 * the main camera toward the ball, and the collision and trigger callbacks set one-shot flags so
 * each message fires once per kick. ResetBall clears those flags and returns the ball before the
 * next shot; GameOver freezes it where it is.
 */
using UnityEngine;

public class GoalBallController : MonoBehaviour
{
    public GoalGameController gameController;

    public EBALLTYPE ballType;

    public WatermelonController watermelonController;

    public CrateWoodController cratewoodController;

    public MeshRenderer ballMeshRenderer;

    public Transform ballInitialPosition;

    public Transform shadow;

    public Transform trail;

    /// <summary>
    /// KickTheBall does nothing while this is false; Awake and each kick clear it, and no method
    /// here sets it true.
    /// </summary>
    public bool playerCanShoot;

    /// <summary>
    /// didExplode is cleared on each kick; the other did flags are cleared in ResetBall, so each
    /// event reacts at most once per kick.
    /// </summary>
    public bool didExplode;

    public bool didHitDeadZone;

    public bool didHitSomething;

    public bool didCallForPoint;

    public bool didCallHitGoal;

    public bool didCallMissGoal;
    
    public float windForce;

    /// <summary>
    /// Compared with touch positions in screen pixels; Awake overwrites any Inspector value with
    /// 10.
    /// </summary>
    public float minSwipeDistance;

    public AudioClip playerCanShootSound;

    public AudioSource playerHitTheGoalSound;

    public AudioSource playerBallBounceSound;

    public AudioSource playerMissTheGoalSound;

    public AudioClip[] kickSounds;

    public ParticleEmitter particleEmitterBallBounce;

    public GameObject goal;

    private bool kicked;

    private bool hitTarget;

    private bool hitPost;

    private bool hitCauldron;

    private bool launchSet;

    private Vector2 launchSetPosition;

    private bool angleSet;

    private Vector2 angleSetPosition;

    private bool mouseButtonUp;

    private bool mouseButtonDown;

    private Vector3 mouseBeganPosition;

    private Vector3 mouseLastPosition;

    private Vector2 touchBeganPosition;

    private Vector2 touchLastPosition;

    /// <summary>
    /// Up and forward force parts used by KickTheBall; the sideways part comes from the swipe.
    /// </summary>
    public int kickHeight = 800;

    public int kickPower = 700;

    public int weakKickHeight = 500;

    public int weakKickPower = 200;

    private Vector3 initialPosition;

    private Quaternion initialRotation;

    private bool gameCameraFollowBall;

    private Quaternion gameCameraInitialRotation;

    private Transform gameCamera;
    
    void Awake ()
    {
        minSwipeDistance = 10f;

        playerCanShoot = false;

        didExplode = false;

        didCallForPoint = false;
    }
    
    void Start ()
    {
        InitCamera ();
    }

    void Update ()
    {
        // Swipe input is read only in these two states, only before a kick, and only from the
        // first touch.
        if (gameController.gameState == EGAMESTATE.INGAME || gameController.gameState == EGAMESTATE.GAMEOVER) {
            if (Input.touchCount > 0 && !kicked) {
                Touch touch0 = Input.touches [0];

                // touchLastPosition is set only here, so deltaYPosition below is measured from the
                // touch start rather than the previous frame.
                if (touch0.phase == TouchPhase.Began) {
                    touchBeganPosition = touch0.position;
                    touchLastPosition = touchBeganPosition;
                } else if (touch0.phase == TouchPhase.Moved) {
                    Vector2 position = touch0.position;
                    float deltaYPosition = touchLastPosition.y - position.y;

                    if (!angleSet) {
                        float distance = position.y - touchBeganPosition.y;

                        // Stage one: the finger must have moved up by more than minSwipeDistance
                        // from where it began; began at y 100 and now at y 115 gives 15 > 10,
                        // fixing the angle point here.
                        if (deltaYPosition < -0.1f && distance > minSwipeDistance) {
                            angleSet = true;
                            angleSetPosition = position;
                        }
                    } else {
                        // Stage two: moving more than minSwipeDistance in any direction from the
                        // angle point arms the launch.
                        float distance = (angleSetPosition - position).magnitude;

                        if (distance > minSwipeDistance) {
                            launchSet = true;
                        }
                    }
                } else if (touch0.phase == TouchPhase.Ended || touch0.phase == TouchPhase.Canceled) {
                    // Release kicks only when both stages were reached; the flags are cleared
                    // either way, so the next touch starts over.
                    if (!kicked && angleSet && launchSet) {
                        launchSetPosition = touch0.position;

                        // Three times the horizontal travel after the angle point: angle x 205 and
                        // release x 245 give 120, and a leftward finish gives a negative force.
                        float force = (launchSetPosition.x - angleSetPosition.x) * 3f;

                        KickTheBall (force);
                    }

                    angleSet = false;
                    launchSet = false;
                }
            }
        }
    }

    void FixedUpdate ()
    {
        if (kicked) {
            if (!hitPost && !hitCauldron) {
                // Wind pushes along the ball's local x on every physics step while the ball is
                // kicked, until it hits a post or the cauldron.
                rigidbody.AddRelativeForce (windForce, 0, 0);
            }
        }
    }

    void LateUpdate ()
    {
        if (!kicked) {
            return;
        }

        // Keeps the shadow on the ground plane at height 0.1 under the ball, with a fixed
        // orientation.
        if (shadow != null) {
            shadow.transform.position = new Vector3 (transform.position.x, 0.1f, transform.position.z);
            shadow.transform.eulerAngles = new Vector3 (270, 0, 0);
        }
    
        if (gameCameraFollowBall) {
            Vector3 targetDirection = transform.position - gameCamera.position;
            
            // Within one unit the camera stops turning; beyond that the direction's vertical part
            // is replaced by the camera's height, and the rotation eases toward it at 5 times the
            // frame time.
            if (targetDirection.magnitude > 1f) {
                targetDirection.y = gameCamera.position.y;
                
                Quaternion targetRotation = Quaternion.LookRotation (targetDirection);
                
                gameCamera.rotation = Quaternion.Lerp (gameCamera.rotation, targetRotation, 5f * Time.deltaTime);
            }
        }
    }

    void OnCollisionEnter (Collision collision)
    {
        // Any collision sets didHitSomething; the corner and cauldron branches act only on the
        // first contact per kick, since ResetBall clears hitPost and hitCauldron.
        didHitSomething = true;

        if (collision.gameObject.tag == "GoalCorner") {
            if (!hitPost) {
                hitPost = true;

                gameController.AddTotalCorner ();

                if (ballType == EBALLTYPE.DEFAULT) {
                    particleEmitterBallBounce.transform.position = transform.position;
                    particleEmitterBallBounce.Emit ();
                }

                playerBallBounceSound.Play ();

                // In POST mode touching a corner sends the hit message at once; the point is
                // settled later in the dead zone.
                if (gameController.gameMode == EGAMEMODE.POST) {
                    gameController.MessageHitGoal ();
                    playerHitTheGoalSound.Play ();
                }

                // Breakable balls swap to their pieces at the impact point and hide the ball and
                // its shadow, guarded by didExplode.
                if (ballType == EBALLTYPE.WATERMELON) {
                    if (!didExplode) {
                        didExplode = true;

                        watermelonController.ShowWatermelonPart (transform.position);

                        HideBall ();

                        if (shadow) {
                            shadow.gameObject.SetActive (false);
                        }
                    }
                } else if (ballType == EBALLTYPE.CRATEWOOD) {
                    if (!didExplode) {
                        didExplode = true;
                    
                        cratewoodController.ShowCrateWoodPart (transform.position);
                    
                        HideBall ();
                    
                        if (shadow) {
                            shadow.gameObject.SetActive (false);
                        }
                    }
                }
            }
        } else if (collision.gameObject.tag == "Cauldron") {
            if (!hitCauldron) {
                // Setting hitCauldron also stops the wind force in FixedUpdate.
                hitCauldron = true;

            }
        }
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "GoalTarget") {
            if (!hitTarget) {
                hitTarget = true;

                if (!didCallHitGoal) {
                    didCallHitGoal = true;

                    playerHitTheGoalSound.Play ();

                    gameController.MessageHitGoal ();
                }

                if (TargetController.instance) {
                    TargetController.instance.Show (new Vector3 (transform.position.x, transform.position.y, 22f));
                }
            }
        } else if (other.gameObject.tag == "GoalMissTarget") {
            // In POST mode the miss message is skipped once the ball has touched a corner.
            if (gameController.gameMode == EGAMEMODE.POST) {
                if (!hitPost && !didCallMissGoal) {
                    didCallMissGoal = true;

                    playerMissTheGoalSound.Play ();

                    gameController.MessageMissCloseGoal ();
                }
            } else {
                // In other modes passing the miss zone cancels an earlier target hit, so a later
                // dead-zone entry counts as a miss.
                hitTarget = false;

                if (!didCallMissGoal) {
                    didCallMissGoal = true;

                    playerMissTheGoalSound.Play ();

                    gameController.MessageMissCloseGoal ();
                }
            }
        } else if (other.gameObject.tag == "GoalDeadZone") {
            if (!didHitDeadZone) {
                didHitDeadZone = true;

                // The dead zone settles the point once per kick: POST mode scores on hitPost,
                // other modes on hitTarget; target then dead zone gives HitGoal, but target, miss
                // zone, then dead zone gives MissGoal.
                if (gameController.gameMode == EGAMEMODE.POST) {
                    if (!didCallForPoint) {
                        didCallForPoint = true;

                        if (hitPost) {
                            gameController.HitGoal ();
                        } else {
                            gameController.MissGoal ();
                        }
                    }
                } else {
                    if (!didCallForPoint) {
                        didCallForPoint = true;

                        if (hitTarget) {
                            gameController.HitGoal ();
                        } else {
                            gameController.MissGoal ();
                        }
                    }
                }
            }
        }
    }

    public void GoToMenu ()
    {
        // The best score is saved before the scene load replaces this object.
        gameController.SaveBestScore ();

        Application.LoadLevel ("Menu");
    }

    public void KickTheBall (float x)
    {
        if (playerCanShoot) {
            gameController.AddTotalKicks ();

            didExplode = false;

            gameController.gameState = EGAMESTATE.INGAME;

            playerCanShoot = false;

            kicked = true;

            // The body is made non-kinematic before the force is added, since kinematic bodies
            // ignore forces; the force is added once, in local space.
            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
            rigidbody.AddRelativeForce (x, kickHeight, kickPower);
            rigidbody.AddRelativeTorque (-100, 0, 0);
            gameCameraFollowBall = true;

            audio.clip = kickSounds [0];
            audio.Play ();
         
            if (shadow) {
                shadow.gameObject.SetActive (true);
            }

            EnableTrail ();
        }
    }

    private void ShowBall ()
    {
        ballMeshRenderer.enabled = true;  
        
        if (trail) {
            trail.gameObject.SetActive (false);
        } 
    }
    
    private void HideBall ()
    {
        ballMeshRenderer.enabled = false;  
        
        if (trail) {
            trail.gameObject.SetActive (false);
        } 
    }
    
    private void EnableTrail ()
    {
        if (trail) {
            trail.gameObject.SetActive (true);
        } 
    }
    
    private void DisableTrail ()
    {
        if (trail) {
            trail.gameObject.SetActive (false);
        } 
    }
    
    /// <summary>
    /// Freezes the ball where it is, hides shadow and trail and restores the camera, leaving the
    /// hit flags for ResetBall.
    /// </summary>
    public void GameOver ()
    {
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;

        if (shadow) {
            shadow.gameObject.SetActive (false);
        }

        DisableTrail ();

        ResetCamera ();
    }

    /// <summary>
    /// Puts the ball back at its marker, frozen, and clears every per-kick flag so Update accepts a
    /// new swipe; playerCanShoot is not changed here.
    /// </summary>
    public void ResetBall ()
    {
        ResetCamera ();
        
        transform.position = ballInitialPosition.position;
        transform.rotation = ballInitialPosition.rotation;

        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;

        kicked = false;
        hitTarget = false;
        hitPost = false;
        hitCauldron = false;
        didHitDeadZone = false;
        didHitSomething = false;
        didCallHitGoal = false;
        didCallForPoint = false;
        didCallMissGoal = false;

        if (shadow) {
            shadow.gameObject.SetActive (false);
        }

        ShowBall ();

        DisableTrail ();
    }
    
    private void InitCamera ()
    {
        gameCameraFollowBall = false;
        
        // Start caches this, so ResetBall, GameOver and the camera follow in LateUpdate depend on
        // Start having run.
        gameCamera = Camera.main.transform;
        gameCameraInitialRotation = gameCamera.localRotation;
    }
    
    private void ResetCamera ()
    {
        gameCameraFollowBall = false;
        
        gameCamera.localRotation = gameCameraInitialRotation;
    }
}
