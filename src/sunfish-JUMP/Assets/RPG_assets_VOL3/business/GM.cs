/*
 * Runs the stage loop each frame: plays pickup sounds, rebuilds the pickups when a stage starts,
 * counts down the timer, and decides Clear, Safe or Miss from the mushroom count, the remaining
 * time and dead-tile contact. Other scripts only write its public flags and counters, which Update
 * reads and clears. Each outcome starts one coroutine. The coroutine waits 3 seconds, picks the
 * next stage index, moves Neko to that stage's spawn point and sets isStageStart so the next
 * Update resets the stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GM : MonoBehaviour
{
    AudioSource audioSource;

    public AudioClip Clearsound;
    public AudioClip Misssound;
    public AudioClip GetSound;
    public AudioClip TimerSound;
    public Text CoinNum_text;
    public Text Timer;
    public int TotalTime=60;
    private int SeigenTime = 100;
    public Text StageText;
    public Text FloarText;
    public GameObject Neko;

    public GameObject CoinPrefab;
    public GameObject TPPrefab;
    public GameObject TMPrefab;

    public GameObject[] beforeCoin;
    public GameObject[] beforeTP;
    public GameObject[] beforeTM;

    public GameObject[] SponePoint;
    public GameObject[] CoinSponePoint;
    public GameObject[] TPSponePoint;
    public GameObject[] TMSponePoint;

    [SerializeField] private bool isStageStart = true;
    public bool DeadTileTatch;
    public int CoinNum;
    public bool Get;
    public bool GetTimer;
    [SerializeField] private int Stage;
    [SerializeField] private bool isStageClear;
    [SerializeField] private bool isStageMiss;
    [SerializeField] private bool isStageSafe;
    private bool isClearStarted = false;
    private bool isMissStarted = false;
    private bool isSafeStarted = false;

    public float KeikaTime00 = 0;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        // Spawn points are gathered once, so every stage start respawns pickups at every tagged
        // point in the scene, not only at the current stage's points.
        CoinSponePoint = GameObject.FindGameObjectsWithTag("CoinPos");
        TPSponePoint = GameObject.FindGameObjectsWithTag("TPPos");
        TMSponePoint = GameObject.FindGameObjectsWithTag("TMPos");
    }

    // Update is called once per frame
    void Update()
    {
        if(Get)
        {
            audioSource.PlayOneShot(GetSound);
            Get = false;
        }


        if (GetTimer)
        {
            audioSource.PlayOneShot(TimerSound);
            GetTimer = false;
        }

        // Destroy takes effect at frame end, and the new copies are created after the tag search,
        // so they are not in the destroy lists.
        if (isStageStart)
        {
            beforeCoin = GameObject.FindGameObjectsWithTag("Coin");
            beforeTP = GameObject.FindGameObjectsWithTag("Time_P");
            beforeTM = GameObject.FindGameObjectsWithTag("Time_M");
            for (int i = 0; i < beforeCoin.Length; i++)
            {
                Destroy(beforeCoin[i]);
            }
            for (int i = 0; i < beforeTP.Length; i++)
            {
                Destroy(beforeTP[i]);
            }
            for (int i = 0; i < beforeTM.Length; i++)
            {
                Destroy(beforeTM[i]);
            }

            for (int j = 0; j < CoinSponePoint.Length; j++)
            {
                Instantiate(CoinPrefab, new Vector3(CoinSponePoint[j].transform.position.x, CoinSponePoint[j].transform.position.y, 0f), Quaternion.identity);
            }
            for (int k = 0; k < TPSponePoint.Length; k++)
            {
                Instantiate(TPPrefab, new Vector3(TPSponePoint[k].transform.position.x, TPSponePoint[k].transform.position.y, 0f), Quaternion.identity);
            }
            for (int l = 0; l < TMSponePoint.Length; l++)
            {
                Instantiate(TMPrefab, new Vector3(TMSponePoint[l].transform.position.x, TMSponePoint[l].transform.position.y, 0f), Quaternion.identity);
            }
            // Clearing the started flags here lets the next outcome start its coroutine again.
            CoinNum = 0;
            SeigenTime = 100;
            KeikaTime00 = 0;
            StageText.text = "";
            isClearStarted = false;
            isMissStarted = false;
            isSafeStarted = false;
            isStageStart = false;
            DeadTileTatch = false;
        }
        // Remaining time is TotalTime minus whole elapsed seconds, e.g. 60 - (int)12.7 = 48.
        // Updates stop once it reaches 0, and pickups that shift KeikaTime00 by 10 can leave it
        // negative.
        if (SeigenTime > 0)
        {
            KeikaTime00 += Time.deltaTime;
            SeigenTime = TotalTime - ((int)KeikaTime00);
        }
        Timer.text = ("残り" + SeigenTime.ToString() +"秒");


        CoinNum_text.text = ("キノコ: " + CoinNum.ToString());

        // Exactly 3 mushrooms when time runs out or a dead tile is touched is Safe. Otherwise it
        // is Miss when there are fewer than 3 with time out, or when a dead tile is touched before
        // a clear (&& binds tighter than ||).
        if (CoinNum == 3 && (SeigenTime <= 0 || DeadTileTatch)) isStageSafe = true;

        else if (CoinNum < 3 && SeigenTime <= 0 ||( DeadTileTatch && !isStageClear)) isStageMiss = true;

        // Clear needs exactly 4 mushrooms with time left and no dead-tile contact.
        if ((CoinNum == 4) && SeigenTime > 0 && !DeadTileTatch) isStageClear = true;

        if (isStageClear)
        {
            if (Stage == 9)
            {
                StageText.text = ("WORLD CLEAR!!\nThank you for playing!");
            }
            else
            {
                StageText.text = ("CLEAR");
            }
            // StartCoroutine runs the coroutine up to its first yield at once, and it sets
            // isClearStarted before that yield, so this branch fires only once per outcome.
            if (!isClearStarted)
            {
                audioSource.PlayOneShot(Clearsound);
                StartCoroutine("Clear");
            }
        }
        if (isStageMiss)
        {
            StageText.text = ("MISS");
            if (!isMissStarted)
            {
                StartCoroutine("Miss");
            }
        }
        if (isStageSafe)
        {
            StageText.text = ("SAFE");
            if (!isSafeStarted)
            {
                StartCoroutine("Safe");
            }
        }

        FloarText.text = ("STAGE" + (Stage+1).ToString());
    }
    IEnumerator Clear()
    {

        isClearStarted = true;
        yield return new WaitForSeconds(3f);
        if (Stage == 9)
        {
            // Index 9 is reset to 0 before the increment, so Stage stays within 0 to 9 and
            // SponePoint needs an entry for every index reached.
            Stage = 0;
        }
        Stage++;
        Neko.transform.position = SponePoint[Stage].transform.position;
        isStageStart = true;
        isStageClear = false;
    }
    IEnumerator Miss()
    {
        audioSource.PlayOneShot(Misssound);
        isMissStarted = true;
        yield return new WaitForSeconds(3f);
       
        // Miss steps back one stage, but never below index 0.
        if(Stage != 0)
        {
            Stage--;
        }
        
        Neko.transform.position = SponePoint[Stage].transform.position;
        isStageStart = true;
        isStageMiss = false;
    }

    IEnumerator Safe()
    {
        audioSource.PlayOneShot(Misssound);
        isSafeStarted = true;
        yield return new WaitForSeconds(3f);

        Stage = Stage;
        Neko.transform.position = SponePoint[Stage].transform.position;
        isStageStart = true;
        isStageSafe = false;
    }
}
