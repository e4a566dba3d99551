using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TilteGM : MonoBehaviour
{
    public GameObject Image;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickS()
    {
        // Scene "main" must be in the build's scene list.
        SceneManager.LoadScene("main");
    }

    public void Setu()
    {
        StartCoroutine("Se");
    }

    /// <summary>
    /// Shows Image until the next left mouse button press, then hides it.
    /// </summary>
    IEnumerator Se()
    {
        Image.SetActive(true);
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        Image.SetActive(false);
    }
}
