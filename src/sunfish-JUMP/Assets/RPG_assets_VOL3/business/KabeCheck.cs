/*
 * Turns 2D trigger callbacks into wall and side-ground contact states for Player, which calls
 * IsKabe and IsKabeGround once per frame. The callbacks only set Enter/Stay/Exit latches, and each
 * query folds them into the stored state and clears them.
 */
using UnityEngine;

public class KabeCheck : MonoBehaviour
{
    string KabeTag = "Kabe";
    string GroundTag = "ground";

    [SerializeField] private bool isKabe;
    [SerializeField] private bool isKabeGround;
    [SerializeField] private bool isKabeEnter;
    [SerializeField] private bool isKabeStay;
    [SerializeField] private bool isKabeExit;
    [SerializeField] private bool isKabeGroundEnter;
    [SerializeField] private bool isKabeGroundStay;
    [SerializeField] private bool isKabeGroundExit;

    /// <summary>
    /// Enter or Stay means contact; otherwise Exit means none. With no event since the last call,
    /// the previous state is kept, and if Enter and Exit both arrived, contact wins.
    /// </summary>
    public bool IsKabe()
    {
        if (isKabeEnter || isKabeStay)
        {
            isKabe = true;
        }
        else if (isKabeExit)
        {
            isKabe = false;
        }
        isKabeEnter = false;
        isKabeStay = false;
        isKabeExit = false;


        return isKabe;
    }

    public bool IsKabeGround()
    {
        if (isKabeGroundEnter || isKabeGroundStay)
        {
            isKabeGround = true;
        }
        else if (isKabeGroundExit)
        {
            isKabeGround = false;
        }
        isKabeGroundEnter = false;
        isKabeGroundStay = false;
        isKabeGroundExit = false;


        return isKabeGround;
    }

    /// <summary>
    /// The tags are tested separately, and a collider matches at most one of them.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == KabeTag)
        {
            isKabeEnter = true;
        }
        if (collision.tag == GroundTag)
        {
            isKabeGroundEnter = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == KabeTag)
        {
            isKabeStay = true;
        }
        if (collision.tag == GroundTag)
        {
            isKabeGroundStay = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == KabeTag)
        {
            isKabeExit = true;
        }
        if (collision.tag == GroundTag)
        {
            isKabeGroundExit = true;
        }
    }
}
