/*
 * Pages through intro text on G presses. pagina tracks the next page: the first press shows the
 * objective, the second shows the controls and the third hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegrasIniciais : MonoBehaviour
{
    public GameObject panel;
    public Text frases;
    /// <summary>
    /// An int field starts at 0, so the first G press shows page 0.
    /// </summary>
    private int pagina;
    // Start is called before the first frame update
    void Start()
    {
        
            
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.G))
        {
            // Stays empty for case 2, so frases is cleared on the press that hides the panel.
            string msg=string.Empty;
            switch(pagina)
            {
                case 0:
                    msg = "Objetivo \nVocê foi assaltado D= , e agora precisa recuperar o seu belissimo quadro Belvedere (de Escher, nao se esqueça). E pra isso você ira viver altas aventuras. \nO Professor Fulano roubou o seu quadro (e vai aplicar uma prova final de CG amanha), então como estudar e recuperar o quadro? \nSimples, você precisa prosseguir, pois aqui seus objetivos são recuperar as peças e estudar pra prova ao mesmo tempo! \n";
                    pagina++;
                    break;
                case 1:
                    msg = "Como funciona \n(1) W-A-S-D para movimentar \n(2) 1-2-3-4 para responder as perguntas \n(3) Z-X-C para recuperar os quadros que estão no chão \n(4) Space para pular \n(5) LeftShift para correr \n(6) Mouse para movimentar a camera \n(7) Efeitos especiais (São especiais, então descubra haha) \n(8) Divirta-se! \n";
                    pagina++;
                    break;
                // Here pagina stays at 2, so later presses keep the panel hidden and set the text to
                // empty.
                case 2:
                    panel.SetActive(false);
                    break;
                

            }
            // Written on every G press, after pagina has already moved on to the next page.
            frases.text = msg;
        }
        
        
    }
}
