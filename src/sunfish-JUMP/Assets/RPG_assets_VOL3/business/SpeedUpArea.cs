using UnityEngine;

public class SpeedUpArea : MonoBehaviour
{
    private Player script;
    // Start is called before the first frame update
    void Start()
    {
        script = GameObject.Find("Neko").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            script.isSpeedArea = true;
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            script.isSpeedArea = false;
        }

    }
}
