using UnityEngine;
using UnityEngine.UI;
public class TesteControllerCor : MonoBehaviour
{
    public Image[] imagem = new Image[1];
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Full white makes the first slot fully visible, as for a collected painting.
            imagem[0].color = new Color32(255, 255, 255, 255);
        }

    }
}
