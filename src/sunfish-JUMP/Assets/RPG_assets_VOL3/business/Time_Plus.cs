using UnityEngine;

public class Time_Plus : MonoBehaviour
{
    private GM gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GM").GetComponent<GM>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            gm.GetTimer = true;
            // Subtracts from elapsed time, so 30 s remaining becomes 35.
            gm.KeikaTime00 -= 5;

            Destroy(gameObject);
        }

    }
}
