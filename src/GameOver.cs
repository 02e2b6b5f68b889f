using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject panelCaiu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Falling below -1.5 starts the restart every frame until the scene reloads, so several
        // coroutines can overlap.
        if (transform.position.y < -1.5f)
        {
            StartCoroutine(VocePerdeu());
        }
    }

    IEnumerator VocePerdeu()
    {
        panelCaiu.SetActive(true);
        yield return new WaitForSeconds(3);
        panelCaiu.SetActive(false);
        SceneManager.LoadScene("PortoScene");
    }
}
