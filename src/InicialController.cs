using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InicialController : MonoBehaviour
{
    public Transform Player;
    public Transform Porta;
    public GameObject panel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The panel is shown only within 2 units of the door and is re-evaluated every frame.
        if(Vector3.Distance(Player.position,Porta.position)<2f)
        {
            panel.SetActive(true);
        }
        else
        {
            panel.SetActive(false);
        }

        if(Input.GetKeyDown(KeyCode.I))
        {
            SceneManager.LoadScene("PortoScene");
        }

    }
}
