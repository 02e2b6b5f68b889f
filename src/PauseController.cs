/*
 * P toggles pause by showing or hiding canvasPause and setting Time.timeScale to 0 or 1; while
 * paused, K resumes and L calls Application.Quit.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    private bool estadoPause = false;
    public GameObject canvasPause;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The else-if chain lets a single P press toggle only once per frame, whichever state it
        // starts from.
        if (Input.GetKeyDown(KeyCode.P)&& estadoPause==true)
        {
            estadoPause = !estadoPause;
            canvasPause.SetActive(estadoPause);
            Time.timeScale = 1.0f;
        }
        else if (Input.GetKeyDown(KeyCode.P) && estadoPause == false)
        {
            estadoPause = !estadoPause;
            canvasPause.SetActive(estadoPause);
            Time.timeScale = 0.0f;
        }
        else if (Input.GetKeyDown(KeyCode.K) && estadoPause == true)
        {
            estadoPause = false;
            canvasPause.SetActive(estadoPause);
            Time.timeScale = 1.0f;
        }
        else if (Input.GetKeyDown(KeyCode.L) && estadoPause == true)
        {
            Application.Quit();
            
        }
    }
}
