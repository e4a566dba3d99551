/*
 * Drives the player from keyboard input and contact sensors, assigning the Rigidbody2D velocity
 * every frame. Update reads each sensor once, because the sensor methods clear their trigger
 * latches. It then builds moveX and moveY in stages: walk and gravity, variable-height jump, wall
 * blocking and sliding, a two-part wall kick, curve scaling, spring boost and speed-area push.
 * Later stages add to or overwrite earlier ones, so their order sets the final velocity.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    AudioSource audioSource;

    public AudioClip JumpSound;
    public float speed;
    public float gravity;
    public groundCheck ground;
    public float jumpSpeed;
    public float jumpHeight;
    public float jumpLimitTime;
    public groundCheck head;
    public KabeCheck side;
    public float BaneSpeed;
    public float kabeSpeed;
    public float kabekickSpeed1;
    public float kabekickSpeed_y;
    public AnimationCurve dashCurve;
    public AnimationCurve jumpCurve;
    public AnimationCurve KabekickCurve_x;
    public AnimationCurve KabekickCurve_y;
    public float SpeedAreaSpeed;
    public bool isSpeedArea;


    Animator anim = null;
    Rigidbody2D rb = null;
    [SerializeField] private bool isGround;
    [SerializeField] private bool isJump;
    [SerializeField] private bool isHead;
    [SerializeField] private bool isSide;
    [SerializeField] private bool isKabekick;
    [SerializeField] private bool isBane;
    [SerializeField] private bool isKabeGround;
    private float jumpPos;
    private float KabekickPos;
    private float jumpTime;
    private float dashTime;
    private float KabekickTime;
    private float KabekickTime_x;
    private float beforeKey;
    private float KabekickSpeed_x;
    private float KabekickSpeed_y;
    private int Houkou;
    private int beforeHoukou;
    private int beforeKabeHoukou;
    private int beforeKabeHoukou2;
    private bool Kick;
    private bool KetteiHoukou;
    private bool BeforBane;
    private float BaneTime;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        isGround = ground.IsGround();
        isHead = head.IsGround();
        isSide = side.IsKabe();
        isBane = ground.IsBane();
        isKabeGround = side.IsKabeGround();

        var x = Input.GetAxis("Horizontal");

        float moveX = 0;
        float moveY = -gravity;

        float jumpKey = Input.GetAxis("Vertical");
        bool key = false;

        if(!isJump && !isGround) jumpKey = 0;

        if (Input.GetKey(KeyCode.Space))
        {
            key = true;
        }

        // A jump starts only on the ground with Space held and Vertical above 0; jumpPos and
        // jumpTime mark its start.
        if ((isGround && key ))
        {
            if (jumpKey > 0)
            {
                moveY = jumpSpeed;
                jumpPos = transform.position.y;
                isJump = true;
                jumpTime = 0;
            }
            else
            {
                isJump = false;
            }
        }
        else if (isJump)
        {
            // Lift continues only while Vertical is held, the player is below jumpPos +
            // jumpHeight, jumpTime is under jumpLimitTime and the head sensor is clear. Failing
            // any one ends the jump until the next ground start.
            bool jump = jumpKey > 0;
            bool jumpHigh = jumpPos + jumpHeight > transform.position.y;
            bool jumpLimit = jumpLimitTime > jumpTime;
            if (jump && jumpHigh && jumpLimit && !isHead)
            {
                moveY = jumpSpeed;
                jumpTime += Time.deltaTime;
            }
            else
            {
                isJump = false;
                jumpTime = 0;
            }
        }

        if (x > 0)
        {

            transform.localScale = new Vector3(1, 1, 1);
            anim.SetBool("Run", true);

            dashTime += Time.deltaTime;
            Houkou = 1;
            moveX = speed;
        }
        else if (x < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            anim.SetBool("Run", true);

            dashTime += Time.deltaTime;
            Houkou = -1;
            moveX = -speed;
        }
        else
        {
            anim.SetBool("Run", false);
            moveX = 0;
            dashTime = 0;
        }

        if (x > 0 && beforeKey < 0)
        {
            dashTime = 0;
        }
        else if (x < 0 && beforeKey > 0)
        {
            dashTime = 0;
        }
        beforeKey = x;

        if (!isJump && isGround)
        {
            moveY = -gravity;
        }

        // While sliding on a wall and not kicking, pressing toward it (the side recorded in
        // beforeKabeHoukou) gives no horizontal movement.
        if (isSide && !isKabekick && beforeKabeHoukou == Houkou)
        {
            moveX = 0;
        }

        // beforeKabeHoukou2 still holds last frame's Houkou here, so touching ground-tagged
        // geometry at the side stops horizontal movement unless the direction flipped this frame.
        if (isKabeGround && beforeKabeHoukou2 == Houkou)
        {
            moveX = 0;
        }

        beforeKabeHoukou2 = Houkou;

        anim.SetBool("Kabe", false);

        // Airborne side contact without a jump is a wall slide at kabeSpeed; pressing Space then
        // starts both kick phases.
        if (!isJump && isSide && !isGround)
        {
            moveY = -kabeSpeed;
            anim.SetBool("Kabe", true);

            beforeKabeHoukou = Houkou;
            if (Input.GetKeyDown(KeyCode.Space))
            {
                audioSource.PlayOneShot(JumpSound);
                KetteiHoukou = true;
                isKabekick = true;
                Kick = true;
                KabekickPos = transform.position.y;
            }
        }

        if (isKabekick)
        {
            bool kick = Input.GetKey(KeyCode.Space);
            bool jumpHigh = KabekickPos + jumpHeight > transform.position.y;
            bool jumpLimit = jumpLimitTime > KabekickTime;

            // The vertical kick phase is limited like a normal jump. When it ends, KabekickSpeed_x
            // keeps its last value for the Kick phase.
            if (kick && jumpHigh && jumpLimit)
            {
                KabekickTime += Time.deltaTime;
                KabekickSpeed_x = kabekickSpeed1 * KabekickCurve_x.Evaluate(KabekickTime);
                KabekickSpeed_y = kabekickSpeed_y * KabekickCurve_y.Evaluate(KabekickTime);
            }
            else
            {
                KabekickTime = 0;
                KabekickSpeed_y = 0;
                isKabekick = false;
            }
        }

        // beforeHoukou keeps the facing at kick time, so the push-away direction stays fixed for
        // the whole kick.
        if (KetteiHoukou)
        {
            beforeHoukou = Houkou;
            KetteiHoukou = false;
        }

        // In the horizontal kick phase, player input is dropped for 0.35 s and replaced below by
        // the push away from the wall.
        if (Kick)
        {
            moveX = 0;
            KabekickTime_x += Time.deltaTime;

            if (KabekickTime_x > 0.35f)
            {
                KabekickSpeed_x = 0;
                Kick = false;
                KetteiHoukou = false;
                KabekickTime_x = 0;
            }
        }

        anim.SetBool("Ground", true);
        if (isJump)
        {
            anim.SetBool("Ground", false);
        }

        // dashCurve scales by how long a direction is held and jumpCurve by jump time. During
        // Kick, moveX is already 0, so only the push remains.
        moveX *= dashCurve.Evaluate(dashTime);
        if (isJump)
        {
            moveY *= jumpCurve.Evaluate(jumpTime);
        }
        if (isKabekick)
        {
            moveY += KabekickSpeed_y;
        }
        if (Kick)
        {
            // Pushes opposite the facing at kick time, e.g. beforeHoukou 1 with KabekickSpeed_x 4
            // adds -4.
            moveX += -1 * beforeHoukou * KabekickSpeed_x;
        }
        if (isBane)
        {
            BeforBane = true;
        }
        // A spring contact opens a 0.5 s window adding BaneSpeed scaled by jumpCurve. Staying on
        // the spring sets BeforBane again, so a new window follows.
        if (BeforBane)
        {
            BaneTime += Time.deltaTime;

            if (BaneTime > 0.5f)
            {
                BaneTime = 0;
                BeforBane = false;
            }
            else
            {
                moveY += BaneSpeed * jumpCurve.Evaluate(BaneTime);
            }
        }

        // Houkou keeps the last pressed direction, so the speed area pushes even with no input.
        if (isSpeedArea)
        {
            moveX += Houkou * SpeedAreaSpeed;
        }
        // Velocity is assigned, not added, so each frame's result replaces whatever the physics
        // step left.
        rb.velocity = new Vector2(moveX, moveY);
    }
}
