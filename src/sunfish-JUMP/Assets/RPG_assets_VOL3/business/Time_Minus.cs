using UnityEngine;

public class Time_Minus : MonoBehaviour
{
    private GM script1;
    // Start is called before the first frame update
    void Start()
    {
        script1 = GameObject.Find("GM").GetComponent<GM>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            script1.GetTimer = true;
            script1.KeikaTime00 += 10;

            Destroy(gameObject);
        }
    }
}
