using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverCemiterio : MonoBehaviour
{
    public GameObject panelCaiu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Below -1 the restart coroutine starts again every frame until the cemetery scene
        // reloads.
        if (transform.position.y < -1f)
        {
            StartCoroutine(VocePerdeu());
        }

    }

    IEnumerator VocePerdeu()
    {
        panelCaiu.SetActive(true);
        yield return new WaitForSeconds(3);
        panelCaiu.SetActive(false);
        SceneManager.LoadScene("CemiterioScene");
    } 


    
}
