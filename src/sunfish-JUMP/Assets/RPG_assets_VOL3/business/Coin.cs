using UnityEngine;

public class Coin : MonoBehaviour
{
    AudioSource audioSource;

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
            script1.Get = true;
            script1.CoinNum++;

            Destroy(gameObject);
        }

    }

}
