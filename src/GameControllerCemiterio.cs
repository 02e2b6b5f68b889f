/*
 * Runs a collect-by-quiz loop. Each frame, Update finds which of the Quadros transforms is within
 * 2.5 units of the player, shows a capture prompt with that object's key, and on the matching key
 * press opens the question panel with a random Pergunta. While estadoPainel is set, LerResposta
 * reads the answer. A correct answer lights the matching image, hides the object through Destruir
 * and counts it, and a wrong one draws another question. Once three are counted, Venceu shows the
 * win panel with the time held in ParametrosExecucao.tempo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerCemiterio : MonoBehaviour
{
    //UIElements
    public Text pergunta;
    public Text a1;
    public Text a2;
    public Text a3;
    public Text a4;
    public Text caputure;
    public Text mensagem;
    public GameObject panelPerguntas;
    public GameObject panelColetar;
    public GameObject panelMensagem;
    public GameObject quadro07;
    public GameObject quadro08;
    public GameObject quadro09;
    public Transform Player;
    /// <summary>
    /// Indexed by itemColetado - 7, so slots 0, 1 and 2 belong to objects 7, 8 and 9.
    /// </summary>
    public Image[] imagens = new Image[3];
    /// <summary>
    /// Each GameObject here must be named Quadro07, Quadro08 or Quadro09 for the prompt letter and
    /// the key checks in Update to match.
    /// </summary>
    public Transform[] Quadros;
    public GameObject panelWin;
    public GameObject panelPecas;
    public GameObject panelCanvas;
    public Text textWin;


    /// <summary>
    /// Question on screen; its alternativaCorreta is compared with the 1-based number returned by
    /// LerResposta.
    /// </summary>
    private Pergunta esc;


    
    /// <summary>
    /// True while a question waits for an answer; set by a capture key and cleared only by a
    /// correct answer.
    /// </summary>
    private bool estadoPainel;
    private GameObject quadroProximo;

    /// <summary>
    /// Counts correct answers; at 3 it is bumped to 4 so Venceu starts a single time.
    /// </summary>
    private int totalItensColetado;
    private int itemColetado;

    private List<Pergunta> perguntasList=new List<Pergunta>();
    private bool respostaMarcada;
    // Start is called before the first frame update
    void Start()
    {
        

        // RetornaAleatorio indexes into this list, so Pergunta.Todas needs at least one question.
        perguntasList = Pergunta.Todas;
    }

    /// <summary>
    /// Expects 7, 8 or 9; any other value still shows the message but hides nothing.
    /// </summary>
    void Destruir(int i)
    {
        mensagem.text = "O quadro "+i+" foi coletado";
        StartCoroutine(Mostrar());
        switch (i)
        {
            case 7:
                quadro07.SetActive(false);
                break;
            case 8:
                quadro08.SetActive(false);
                break;
            case 9:
                quadro09.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Alpha1 to Alpha4 are consecutive KeyCode values, so Alpha1 + 2 is Alpha3 and returns 3. With
    /// no key pressed this frame it returns -1 and leaves respostaMarcada as it was.
    /// </summary>
    int LerResposta()
    {
        for (int i = 0; i < 4; i++)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1 + i))
            {
                respostaMarcada = true;
                return i + 1;
            }
               
        }
        return -1;
    }

    private Pergunta RetornaAleatorio()
    {
        System.Random rand = new System.Random();
        // The upper bound of Next is exclusive, so the index runs from 0 to Count - 1.
        return perguntasList[rand.Next(0, perguntasList.Count)];
    }

        // Update is called once per frame
    void Update()
    {
        // An object in range overwrites quadroProximo, and only the object it holds is cleared on
        // leaving range; with two in range, the later one in the array wins.
        foreach (Transform q in Quadros)
        {
            if (Vector3.Distance(Player.position, q.position) < 2.5)
            {
                quadroProximo = q.gameObject;
            }
            else if (quadroProximo == q.gameObject)
                quadroProximo = null;
        }

        if (quadroProximo != null)
        {
            // Objects already collected are inactive and get no prompt.
            if (quadroProximo.activeSelf)
            {
                string msgFormatado = "PRESSIONE '{0}' PARA CAPTURAR";
                string letra = string.Empty;
                panelColetar.SetActive(true);

                switch (quadroProximo.name)
                {
                    case "Quadro07":
                        letra = "Z";
                        break;
                    case "Quadro08":
                        letra = "X";
                        break;
                    case "Quadro09":
                        letra = "C";
                        break;
                }
                caputure.text = string.Format(msgFormatado, letra);
            }
        }

        // Key and name must both match, so pressing Z next to Quadro08 does nothing.
        if (quadroProximo != null && quadroProximo.activeSelf)
        {
            string quadroColetado = quadroProximo.name;
            if (Input.GetKeyDown(KeyCode.Z) && quadroColetado == "Quadro07")
            {
                estadoPainel = true;
                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);
                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];
                
                // Remembered so the answer step knows which image and object to update.
                itemColetado = 7;
              
            }
            else if (Input.GetKeyDown(KeyCode.X) && quadroColetado == "Quadro08")
            {
                estadoPainel = true;
                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);
                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];
                
                itemColetado = 8;
            }
            else if (Input.GetKeyDown(KeyCode.C) && quadroColetado == "Quadro09")
            {
                estadoPainel = true;
                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);
                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];
                
                itemColetado = 9;
            }
        }
        else
        {
            panelColetar.SetActive(false);
        }

        // Runs every frame while the panel is open; in a frame with no number key, resultado is -1
        // and nothing is judged.
        if(estadoPainel) 
        {
            int resultado = LerResposta();

            if (respostaMarcada)
            {

                // Example: alternativaCorreta 3 and key 3 pressed give resultado 3, so the item is
                // collected.
                if(esc.alternativaCorreta==resultado)
                {
                    totalItensColetado++;
                    // An opaque white color marks the slot; item 8 updates imagens[1].
                    imagens[itemColetado - 7].color = new Color32(255, 255, 255, 255);
                    panelPerguntas.SetActive(false);
                    panelColetar.SetActive(false);
                    Destruir(itemColetado);
                    estadoPainel = false;
                    respostaMarcada = false;
                }
                else
                {
                    // estadoPainel stays true, so the player keeps answering a newly drawn
                    // question, which may be the same one.
                    respostaMarcada = false;
                    esc = RetornaAleatorio();
                    panelPerguntas.SetActive(true);
                    pergunta.text = esc.enunciado;
                    a1.text = esc.alternativas[0];
                    a2.text = esc.alternativas[1];
                    a3.text = esc.alternativas[2];
                    a4.text = esc.alternativas[3];
                }
            }

            
        }

        // The increment makes this check pass only once.
        if(totalItensColetado==3)
        {
            totalItensColetado++;
            StartCoroutine(Venceu());
        }
        

    }

    /// <summary>
    /// Shows the message panel for 5 seconds of scaled time.
    /// </summary>
    IEnumerator Mostrar()
{
    panelMensagem.SetActive(true);
    yield return new WaitForSeconds(5);
    panelMensagem.SetActive(false);
}

    /// <summary>
    /// Hides the other panels and writes tempo with three decimals.
    /// </summary>
    IEnumerator Venceu()
    {
        textWin.text = "PARABÉNS, ESTA PRONTO PARA A PROVA \nTEMPO: "+string.Format("{0:0.000}",ParametrosExecucao.tempo);
        panelColetar.SetActive(false);
        panelMensagem.SetActive(false);
        panelPerguntas.SetActive(false);
        panelPecas.SetActive(false);
        panelCanvas.SetActive(false);
        panelWin.SetActive(true);


        yield return new WaitForSeconds(20);


    }
}
