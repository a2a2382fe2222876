/*
 * Drives one throwable ball, from the drag gesture through the launch to its impacts.
 * OnitialBolwing stores the basket and the shot callback, and must run before Init, which reads
 * the basket. Init then derives launch speeds toward it and tweens the model to shootBallPos. Each
 * frame Update raycasts a press onto BallModel, steers the shared RotateArrow while the finger is
 * held, and on release turns the pointer position into force and angle before calling ShootBall.
 * ShootBall picks a preset force profile, sets the Rigidbody velocity and, in multi-ball mode,
 * launches and detaches the child balls. After the shot, FixedUpdate adds Grivate to the velocity
 * each step, and OnCollisionEnter attaches LifeTime and FreezePeriod components.
 */
using DG.Tweening;
using UnityEngine;

namespace ShootCanGame
{
    public class Blowing : MonoBehaviour
    {
        /// <summary>
        /// Drag angle in degrees that maps to an aim of zero. Update turns an angle a into (a - 90)
        /// / 90, so 45° gives -0.5 and 135° gives 0.5.
        /// </summary>
        private const float PERFACT_ANGLE = 90f;
        /// <summary>
        /// Init divides both launch speeds by this value, so it must be non-zero.
        /// </summary>
        public float BallFlyingTime = 1f;
        //型的飞行时间,调此值型就可能会弯曲
        //The flight time of the type, adjust this value and the type may bend
        public float baseForce = 0.15f;
        //用来发射一个球的时候的速度
        //Used to shoot a ball at a speed
        public float magnetizeForce = 50f;
        /// <summary>
        /// When set, ShootBall takes the multi-ball branch and Update does not draw the aim arrow.
        /// </summary>
        public bool isSpawnMoreBall;

        public GameObject m_effect;

        //Throw the speed of the ball
        private float horizontalSpeed;
        //Throw the speed of the ball
        private float verticalSpeed;
        /// <summary>
        /// Gates all input in Update. ShootBall clears it, so a ball can be launched only once.
        /// </summary>
        public bool canDragBall;
        private Rigidbody ballRigidbody;
        private bool canRaise;
        private bool isFingerDown;
        private bool isShootOut;
        //The screen position of the finger click the ball
        private Vector3 fingerStartPt;
        public Vector3 _horizontalOffset;
        private float angle;
        public float shootTime;
        public float lastTime;
        private float forceBias;
        /// <summary>
        /// Upward drag distance in pixels, clamped to 1..1000. ShootBall compares its ratio to
        /// Screen.height.
        /// </summary>
        private float m_margains;
        [HideInInspector]
        public int serialNumber;
        private float ballScaleRate;
        public Vector3 shootBallPos;
        private GameObject basket;
        private float scale = 1f;
        public GameObject BallModel;
        public GameObject Basket;
        public float randomspeedVal = 0.2f;
        /// <summary>
        /// Downward acceleration. Init uses it to solve the vertical launch speed, and FixedUpdate
        /// adds it to the velocity after launch.
        /// </summary>
        public float Grivate = -9.18f;
        private System.Action shootABall;
        [HideInInspector]
        public bool magnetized;
        /// <summary>
        /// Vertical speed multiplier chosen by ShootBall: 0.75 for the soft profile, 1.1 otherwise.
        /// </summary>
        public float m_Rate = 0f;
        /// <summary>
        /// Pointer height relative to the fixed aim origin. ShootBall compares it with
        /// GameManager.y.
        /// </summary>
        public float m_yRate = 0;
        /// <summary>
        /// Killed with completion when a shot starts before the rise to shootBallPos has finished.
        /// </summary>
        private Tween ballRaiseTween;
        private Transform m_myTransform;
        public float zOffSet;
        //球的类型属性
        public BallTag m_ballAttribute;

        private void Start()
        {
            // The Rigidbody lives on BallModel, but BallTag is read from this object.
            ballRigidbody = BallModel.GetComponent<Rigidbody>();
            m_myTransform = transform;
            m_ballAttribute = GetComponent<BallTag>();
        }


        //Exported function
        public void OnitialBolwing(int ballSN, GameObject basket, System.Action shootCallback)
        {
            // shootCallback may be null, because ShootBall checks it before invoking.
            this.serialNumber = ballSN;
            this.basket = basket;

            shootABall = shootCallback;
        }

        public void Init(Vector3 shootBallPos)
        {
            zOffSet = transform.position.z;
            this.shootBallPos = shootBallPos;

            //Calculate the throwing speed of the ball
            _horizontalOffset = basket.transform.position - BallModel.transform.position;
            float h = _horizontalOffset.y;
            // Removes the rise from the offset, so horizontalSpeed covers only ground distance; h
            // keeps the height the ball must gain.
            _horizontalOffset.y = 0;
            horizontalSpeed = _horizontalOffset.magnitude / BallFlyingTime;
            // Solves h = v·T + Grivate·T²/2 for v. Example: h = 1, T = 1, Grivate = -9.18 gives v
            // = 1 + 4.59 = 5.59.
            verticalSpeed = h / BallFlyingTime - this.Grivate * BallFlyingTime * 0.5f;

            //First, the ball flies to a point ahead
            ballRaiseTween = BallModel.transform.DOMove(shootBallPos, 0.3f, false).OnComplete
            (
                () => { canRaise = true; }
            );

            //Calculate the scale of the ball to be small as it goes up, to meet the perspective effect
            float distance1 = Vector3.Distance(Camera.main.transform.position, this.basket.transform.position);
            float distance2 = Vector3.Distance(Camera.main.transform.position, shootBallPos);
            // Ratio of camera distances, scaled by 0.3 and scale. With the launch point 2 units
            // and the basket 10 units from the camera, the result is 0.06.
            ballScaleRate = distance2 / distance1 * 0.3f * scale;
        }

        private void Update()
        {
            // Input counts only while the ball is at or left of x = 1.39, dragging is allowed, and
            // GameManager has not stopped all dragging.
            if (m_myTransform.position.x <= 1.39f && canDragBall && !Singleton<GameManager>.Instance.isStopAllDragBall)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // The ray reaches 10 units on the Player layer only. A hit on any ball on that
                    // layer hides the guide.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 10f, 1 << LayerMask.NameToLayer("Player")))
                    {
                        Singleton<GameManager>.Instance.m_canvasManager.m_guide.gameObject.SetActive(false);

                        // A drag starts only if this ball's own model was hit, since every Blowing
                        // instance sees the same click.
                        if (hit.transform == BallModel.transform)
                        {
                            this.isFingerDown = true;
                            this.fingerStartPt = Input.mousePosition;
                            this.lastTime = Time.time;
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(0) && isFingerDown)
                {
                    float z = Camera.main.transform.position.z + Singleton<RotateArrow>.Instance.x1;
                    // Projects the pointer to world space and subtracts a fixed offset, so
                    // inputPoint is measured from the aim origin.
                    Vector3 inputPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z)) - new Vector3(1.3325f, 0.544f, -0.71f);

                    // Releasing below 0.15 cancels the drag without a shot.
                    if (inputPoint.y < 0.15f)
                    {
                        isFingerDown = false;
                        return;
                    }

                    // Atan2 gives degrees in -180..180. Here y is already at least 0.15, so the
                    // angle lies between 0 and 180.
                    float inputAng = Mathf.Atan2(inputPoint.y, inputPoint.x) * Mathf.Rad2Deg;
                    m_yRate = inputPoint.y;
                    //Judge the click position
                    if (inputPoint.magnitude > 0.1f && inputAng >= 0)
                    {
                        //Calculate the ball force
                        this.forceBias = (inputPoint.magnitude - this.baseForce);
                        // Force is (distance - baseForce) / 0.5, clamped to 0..1. A distance of
                        // 0.4 gives (0.4 - 0.15) / 0.5 = 0.5, which squares to 0.25 below.
                        this.forceBias /= 0.5f;
                        this.forceBias = Mathf.Clamp(forceBias, 0f, 1);
                        // Clamping rules out a negative value, so dir is -1 only when the force is
                        // 0, and the product then stays 0.
                        int dir = forceBias > 0 ? 1 : -1;

                        m_margains = Input.mousePosition.y - fingerStartPt.y;
                        m_margains = Mathf.Clamp(m_margains, 1, 1000f);
                        this.forceBias = forceBias * forceBias * dir;

                        //Whether the Angle of this shot
                        this.angle = inputAng - PERFACT_ANGLE;
                        this.angle /= PERFACT_ANGLE * -1f;
                        // Final aim is (inputAng - 90) / 90, with straight up as 0; it is applied
                        // as sideways velocity in ShootBall.
                        this.angle = -this.angle;

                        ShootBall();
                    }
                }
                // While the finger is held, the arrow follows the pointer: raw degrees from
                // vertical set its rotation, and the x/y distance from the origin sets its length.
                if (isFingerDown && !isSpawnMoreBall)
                {
                    //Detect the ball force in the user's pressing position
                    float z = Camera.main.transform.position.z + Singleton<RotateArrow>.Instance.x1;
                    Vector3 inputPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z)) - new Vector3(1.3325f, 0.544f, -0.71f);
                    float inputAng = Mathf.Atan2(inputPoint.y, inputPoint.x) * Mathf.Rad2Deg;
                    m_yRate = inputPoint.y;
                    //Judge the click position
                    if (inputPoint.magnitude > 0.1f && inputAng >= 0)
                    {
                        //Determine the Angle  
                        this.angle = inputAng - PERFACT_ANGLE;
                        //Rotate the arrow a and corrspondent Angle 
                        Singleton<RotateArrow>.Instance.SetRotate(angle);
                    }

                    Vector3 vec = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z)) - new Vector3(1.3325f, 0.544f, -0.71f);
                    // z is zeroed so the arrow length measures only the x/y distance.
                    vec.z = 0f;
                    float length = Vector3.Distance(vec, Vector3.zero);
                    // The second argument is true only for 变大球 balls.
                    Singleton<RotateArrow>.Instance.ShowArrow(length, m_ballAttribute.m_buffType == BowlingBUFFType.变大球);
                }
            }

        }

        private void ShootBall()
        {
            // Plays an extra launch sound for 冰球 and 火球 only. The ordinary launch sound below
            // plays for every ball type.
            BallTag m_tag = GetComponent<BallTag>();
            if (m_tag != null)
            {
                switch (m_tag.m_buffType)
                {
                    case BowlingBUFFType.冰球:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.冰球发射);
                        break;
                    case BowlingBUFFType.分身球:
                        break;
                    case BowlingBUFFType.变大球:
                        break;
                    case BowlingBUFFType.普通:
                        break;
                    case BowlingBUFFType.火球:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.火球发射);
                        break;
                }
            }
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.普通皮球发射);
            // BlowingManager watches this notification and hides block 1 for 0.8 s.
            GNotify.GAME.Send("隐藏挡板");
            if (!isSpawnMoreBall)
            {
                //Shoot the ball to throw
                if (ballRaiseTween != null)
                {
                    if (ballRaiseTween.IsPlaying())
                    {
                        // Kill(true) completes the tween, so OnComplete still runs and canRaise
                        // becomes true before the position is snapped.
                        ballRaiseTween.Kill(true);
                    }
                }

                BallModel.transform.position = shootBallPos;
                // A short drag, as a fraction of screen height below GameManager.x, combined with
                // a low pointer below GameManager.y, gives the soft profile. For example, 200 px
                // on a 1000 px screen gives 0.2. The release-time forceBias is replaced here by a
                // preset.
                if (m_margains / Screen.height < Singleton<GameManager>.Instance.x && m_yRate < Singleton<GameManager>.Instance.y)
                {
                    forceBias = 0.3f;
                    m_Rate = 0.75f;
                    angle = Mathf.Clamp(angle, -0.3f, 0.36f);
                }
                else
                {
                    this.forceBias = 0.65f;
                    m_Rate = 1.1f;
                    angle = Mathf.Clamp(angle, -0.2f, 0.2f);
                }
                // Negative z carries all the ground speed; the soft profile gives 1.3 times
                // horizontalSpeed and the strong profile 1.65 times.
                float speed = -this.horizontalSpeed * (1 + this.forceBias);
                // The aim value scales the sideways x speed. Random.value subtracts up to
                // randomspeedVal from the vertical and forward speeds.
                ballRigidbody.velocity = new Vector3(speed * angle * Singleton<GameManager>.Instance.FACTOR1, (verticalSpeed - randomspeedVal * Random.value) * m_Rate, speed - randomspeedVal * Random.value);
                isShootOut = true;
                if (this.shootABall != null)
                {
                    this.shootABall();
                }

                canDragBall = false;
            }
            else
            {
                //Shooting multiple balls
                if (ballRaiseTween != null)
                {
                    if (ballRaiseTween.IsPlaying())
                    {
                        ballRaiseTween.Kill(true);
                    }
                }

                BallModel.transform.position = shootBallPos;

                // Multi-ball uses 0.85 times horizontalSpeed, slower than either single-ball
                // profile.
                this.forceBias = 0.85f;
                m_Rate = 1.1f;
                angle = Mathf.Clamp(angle, -0.2f, 0.22f);
                float speed = -this.horizontalSpeed * (this.forceBias);
                ballRigidbody.velocity = new Vector3(speed * angle * Singleton<GameManager>.Instance.FACTOR1, (verticalSpeed - randomspeedVal * Random.value) * m_Rate, speed - randomspeedVal * Random.value);

                //In off mode, ball prefab as the parent object of three small ball shooting
                transform.GetChild(0).gameObject.SetActive(true);
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.多球发射);
                // Child i gets x velocity -2.4 + 0.6·i (three children give -2.4, -1.8, -1.2) and
                // a randomised version of the parent's y and z velocities.
                for (int i = 0; i < transform.GetChild(0).childCount; i++)
                {
                    transform.GetChild(0).GetChild(i).GetComponent<Rigidbody>().velocity = new Vector3(-2.4f + 0.6f * i, ballRigidbody.velocity.y + Random.Range(-1.8f, 2f), ballRigidbody.velocity.z * 1.25f + Random.Range(-0.1f, 1.25f));
                }
                // Detaches the group only after the loop, which still needs GetChild(0) to address
                // it. Hiding this mesh then leaves only the small balls visible.
                transform.GetChild(0).parent = null;
                GetComponent<MeshRenderer>().enabled = false;

                isShootOut = true;
                if (this.shootABall != null)
                {
                    this.shootABall();
                }
                if (m_effect != null)
                {
                    m_effect.SetActive(false);
                }
                canDragBall = false;
            }
        }

        public void OnCollisionEnter(Collision collision)
        {
            // LifeTime is added once, on the first contact with anything not tagged Player.
            if (collision.gameObject.tag != "Player" && GetComponent<LifeTime>() == null)
                gameObject.AddComponent<LifeTime>();
            // An ice ball freezes the turntable it hits, or the one under the can it hits.
            TurnPan m_turnPan = collision.gameObject.GetComponentInParent<TurnPan>();
            // The FreezePeriod check keeps a turntable that is already frozen from being frozen
            // again.
            if (m_ballAttribute.m_buffType == BowlingBUFFType.冰球 && m_turnPan != null && m_turnPan.GetComponent<FreezePeriod>() == null)
            {
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.冰球冻结);
                m_turnPan.gameObject.AddComponent<FreezePeriod>().m_effect = m_turnPan.m_freezeEffect;
            }
        }

        public void FixedUpdate()
        {
            if (isShootOut)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. The Rigidbody is made
                // non-kinematic on each step after the shot.
                this.ballRigidbody.velocity += this.Grivate * Vector3.up * Time.deltaTime;
                this.ballRigidbody.isKinematic = false;
            }
        }
    }
}
