using UnityEngine;

public class MenuPause : MonoBehaviour
{
    private bool estadoPause = false;
    public GameObject canvasPause;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
      
        if (Input.GetKeyDown(KeyCode.P))
        {
            
            // P toggles pause; timeScale 0 freezes physics, scaled timers and WaitForSeconds.
            estadoPause = !estadoPause;
            canvasPause.SetActive(estadoPause); 
            if(estadoPause)
            {
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = 1f;
            }
            //Abrir ou fechar o canvas com base no estado
            //Fazer o jogo te gálido ou não, acelerar tempo ou descelerar tempo
            Debug.Log(estadoPause);
        }
      
	}

    /// <summary>
    /// Called from the pause menu button; clears the state so the next P press pauses again.
    /// </summary>
    public void Retomar()
    {
        estadoPause = false;
        canvasPause.SetActive(estadoPause);
        Time.timeScale = 1f;
        Debug.Log("Retomar");
    }
    public void Sair()
    {
        Debug.Log(estadoPause);
        Application.Quit(); 
    }
}
