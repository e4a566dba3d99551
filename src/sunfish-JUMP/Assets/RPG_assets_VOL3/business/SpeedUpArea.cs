using UnityEngine;

public class SpeedUpArea : MonoBehaviour
{
    private Player player;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named "Neko" carrying a Player component.
        player = GameObject.Find("Neko").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Stay re-sets the flag every physics step while inside, and Exit clears it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player.isSpeedArea = true;
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player.isSpeedArea = false;
        }

    }
}
