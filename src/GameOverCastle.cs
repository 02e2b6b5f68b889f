using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverCastle : MonoBehaviour
{
    public GameObject panelCaiu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(transform.position.y);
        // This level's floor sits higher, so falling below 7 counts as a fall; the restart runs
        // each frame while below.
        if (transform.position.y < 7f)
        {
            StartCoroutine(VocePerdeu());
        }
    }

    IEnumerator VocePerdeu()
    {
        panelCaiu.SetActive(true);
        yield return new WaitForSeconds(3);
        panelCaiu.SetActive(false);
        SceneManager.LoadScene("CasteloScene");
    }
}
