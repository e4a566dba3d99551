/*
 * Flags GM.DeadTileTatch when a Player-tagged collider enters this trigger; GM's Update then ends
 * the stage as Safe or Miss.
 */
using UnityEngine;

public class DeadTile : MonoBehaviour
{
    private GM gm;
    void Start()
    {
        gm = GameObject.Find("GM").GetComponent<GM>();
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            gm.DeadTileTatch = true;
        }

    }

}
