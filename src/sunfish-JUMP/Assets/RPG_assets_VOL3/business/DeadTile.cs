using UnityEngine;

public class DeadTile : MonoBehaviour
{
    private GM script1;
    void Start()
    {
        script1 = GameObject.Find("GM").GetComponent<GM>();
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            script1.DeadTileTatch = true;
        }

    }

}
