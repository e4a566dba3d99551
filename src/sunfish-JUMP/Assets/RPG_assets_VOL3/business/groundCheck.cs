/*
 * Foot or head sensor for Player. Trigger callbacks latch contact with ground-tagged and
 * Bane-tagged colliders, and IsGround and IsBane fold the latches into a state and clear them, so
 * each should be called once per frame. It also plays BaneSound on touching a spring and JumpSound
 * on leaving the ground.
 */
using UnityEngine;

public class groundCheck : MonoBehaviour
{
    string groundTag = "ground";
    string BaneTag = "Bane";

    AudioSource audioSource;
    public AudioClip BaneSound;
    public AudioClip JumpSound;

    [SerializeField] private bool isGround;
    [SerializeField] private bool isGroundEnter;
    [SerializeField] private bool isGroundStay;
    [SerializeField] private bool isGroundExit;
    [SerializeField] private bool isBane;
    [SerializeField] private bool isBaneEnter;
    [SerializeField] private bool isBaneStay;
    [SerializeField] private bool isBaneExit;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Unlike IsBane, a call with no Enter, Stay or Exit since the previous one returns false
    /// rather than keeping the old state.
    /// </summary>
    public bool IsGround()
    {
        if (isGroundEnter || isGroundStay)
        {
            isGround = true;
        }
        else if (isGroundExit)
        {
            isGround = false;
        }
        else
        {
            isGround = false;
        }

        isGroundEnter = false;
        isGroundStay = false;
        isGroundExit = false;

        Debug.Log(this.gameObject.name);
        return isGround;
    }

    /// <summary>
    /// Keeps the last state when no trigger event has arrived since the previous call.
    /// </summary>
    public bool IsBane()
    {
        if (isBaneEnter || isBaneStay)
        {
            isBane = true;
        }
        else if (isBaneExit)
        {
            isBane = false;
        }

        isBaneEnter = false;
        isBaneStay = false;
        isBaneExit = false;

        return isBane;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == groundTag)
        {
            isGroundEnter = true;
        }
        if (collision.tag == BaneTag)
        {
            audioSource.PlayOneShot(BaneSound);
            isBaneEnter = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == groundTag)
        {
            isGroundStay = true;
        }
        if (collision.tag == BaneTag)
        {
            isBaneStay = true;
        }
    }

    /// <summary>
    /// JumpSound plays on any exit from ground, including walking off an edge.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == groundTag)
        {
            audioSource.PlayOneShot(JumpSound);
            isGroundExit = true;
        }
        if (collision.tag == BaneTag)
        {
            isBaneExit = true;
        }
    }
}
