/*
 * Drives the castle stage's capture quiz. Update tracks which painting in Quadros lies within 2.5
 * units of Player, prompts for its key, and on that key opens a random question from
 * Pergunta.Todas. While estadoPainel is set, LerResposta reads keys 1–4. A right answer lights a
 * score icon and removes the painting through Destruir, while a wrong one draws a new question.
 * Three captures load CemiterioScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerCastle : MonoBehaviour
{
    public Text pergunta, a1, a2, a3, a4, caputure, mensagem;
    public GameObject panelPerguntas, panelColetar, panelMensagem, quadro04, quadro05, quadro06;
    public Transform Player;
    public Transform[] Quadros;
    /// <summary>
    /// Score icons for paintings 4–6, read at itemColetado − 4, so painting 5 lights imagens[1].
    /// </summary>
    public Image[] imagens = new Image[3];

    Pergunta esc;
    /// <summary>
    /// Keeps answer polling active across frames until a correct answer.
    /// </summary>
    private bool estadoPainel;
    /// <summary>
    /// Painting in reach; a later in-range entry of Quadros overwrites an earlier one, and it is
    /// nulled only when that same painting leaves range.
    /// </summary>
    private GameObject quadroProximo;
    private int totalItensColetado;
    private int itemColetado;
    /// <summary>
    /// Marks that LerResposta saw a number key this frame; cleared once the answer is judged.
    /// </summary>
    private bool respostaMarcada;
    private List<Pergunta> perguntasList = new List<Pergunta>();

    // Use this for initialization
    void Start()
    {
        perguntasList = Pergunta.Todas;
    }

    private void Destruir(int i)
    {
        // The message is shown for five seconds by Mostrar; numbers 4–6 also disable the painting,
        // which ends its prompt because both checks in Update require activeSelf.
        mensagem.text = "O quadro " + i + " foi coletado";
        StartCoroutine(Mostrar());
        switch (i)
        {
            case 4:
                quadro04.SetActive(false);
                break;
            case 5:
                quadro05.SetActive(false);
                break;
            case 6:
                quadro06.SetActive(false);
                break;
            default:
                break;
        }
    }

    private int LerResposta() //serve para ler a resposta do usuário
    {
        for (int i = 0; i < 4; i++)
        {
            // Enum values Alpha1–Alpha4 are consecutive, so i = 0 checks key 1 and returns 1, the
            // same 1-based scheme Pergunta uses for alternativaCorreta.
            if (Input.GetKeyDown(KeyCode.Alpha1 + i))
            {
                respostaMarcada = true;
                return (i + 1);
            }
        }

        return -1;
        // que realmente indica que não tem o resultado, pois na função 
        // tá definida (retorna um inteiro, então quem invoca o método 
        // tem que guardar em um int) 
    }

    private Pergunta RetornaAleatorio()
    {
        System.Random rnd = new System.Random();
        // Next's upper bound is exclusive, so every index 0..Count−1 is reachable.
        return perguntasList[rnd.Next(0, perguntasList.Count)];

    }

    // Update is called once per frame
    void Update()
    {
        // percorre na lista de coletáveis
        foreach (Transform quadro in Quadros)
        {
            // Example: 1.5 units from Quadro04 and 4 from Quadro06 leaves Quadro04 stored, since
            // Quadro06 was not the stored painting.
            if (Vector3.Distance(Player.position, quadro.position) < 2.5)
            {
                quadroProximo = quadro.gameObject;

            }
            else
            {
                // remove a referencia se o quadro que estava salvo
                // está muito longe (remover por completo ou adicionar mais)
                // quando ainda não foi mexido
                if (quadroProximo == quadro.gameObject)
                    quadroProximo = null;
            }

        }

        if (quadroProximo != null && quadroProximo.activeSelf)
        {
            string msgFormatado = "PRESSIONE '{0}' PARA CAPTURAR";
            string tecla = string.Empty;

            panelColetar.SetActive(true);

            switch (quadroProximo.name)
            {
                case "Quadro04":
                    tecla = "Z";
                    break;
                case "Quadro05":
                    tecla = "X";
                    break;
                case "Quadro06":
                    tecla = "C";
                    break;
            }

            caputure.text = string.Format(msgFormatado, tecla);
        }

        if (quadroProximo != null && quadroProximo.activeSelf)
        {
            string nomeColetavel = quadroProximo.name;

            // Key and painting name must both match, so each painting has its own key; the panel
            // texts read four alternativas.
            if (Input.GetKeyDown(KeyCode.Z) && nomeColetavel == "Quadro04")
            {
                estadoPainel = true;
                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 4;
            }
            else if (Input.GetKeyDown(KeyCode.X) && nomeColetavel == "Quadro05")
            {
                estadoPainel = true;

                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 5;
            }
            else if (Input.GetKeyDown(KeyCode.C) && nomeColetavel == "Quadro06")
            {
                estadoPainel = true;

                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 6;
            }
        }
        else
        {
            panelColetar.SetActive(false);
        }

        if (estadoPainel) // se o painel estiver ativo, a resposta será atribuída à 'int resultado'.
        {
            int resultado = LerResposta(); // se o painel estiver aberto, verifica a resposta do usuário.
            if (respostaMarcada)
            {
                if (esc.alternativaCorreta == resultado)
                {
                    // Capture counted; for painting 6 the opaque white tint goes to imagens[2].
                    totalItensColetado++;

                    //atualiza o placar
                    imagens[itemColetado - 4].color = new Color32(255, 255, 255, 255);

                    panelPerguntas.SetActive(false);
                    panelColetar.SetActive(false);

                    Destruir(itemColetado);
                    // Clearing both flags stops answer polling until a capture key opens a new
                    // question.
                    estadoPainel = false;
                    respostaMarcada = false;
                }
                else
                {
                    // A miss replaces the question but keeps the panel and itemColetado, so the
                    // same painting is retried.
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

        // Tested every frame, so CemiterioScene loads on the frame the third capture is counted.
        if (totalItensColetado == 3)
        {
            SceneManager.LoadScene("CemiterioScene", LoadSceneMode.Single);
        }
    }

    IEnumerator Mostrar()
    {
        // Hides the message after five seconds of scaled time.
        panelMensagem.SetActive(true);
        yield return new WaitForSeconds(5);
        panelMensagem.SetActive(false);
    }
}
