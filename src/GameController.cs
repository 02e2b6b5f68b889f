/*
 * Runs a capture quiz. Each frame Update finds which painting in Quadros is within 2.5 units of
 * Player, shows a prompt, and on that painting's key opens a random question from Pergunta.Todas.
 * While estadoPainel is set, LerResposta reads keys 1–4. A right answer lights a score icon,
 * counts the capture and removes the painting through Destruir, while a wrong one swaps in another
 * question. The fields esc and itemColetado carry the open question across frames, and three
 * captures load CasteloScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Text pergunta, a1, a2, a3, a4, caputure, mensagem;
    public GameObject panelPerguntas, panelColetar, panelMensagem,quadro01, quadro02, quadro03;
    public Transform Player;
    public Transform[] Quadros;
    /// <summary>
    /// Score icons indexed by painting number minus one, so painting 1 uses imagens[0]; needs at
    /// least three entries.
    /// </summary>
    public Image[] imagens = new Image[3];

    Pergunta esc;
    /// <summary>
    /// True from the frame a capture key opens the question panel until a correct answer closes it.
    /// </summary>
    private bool estadoPainel;
    /// <summary>
    /// Painting in reach; a later in-range entry of Quadros overwrites an earlier one, and it is
    /// cleared only when that same painting leaves range.
    /// </summary>
    private GameObject quadroProximo;
    private int totalItensColetado;
    private int itemColetado;
    /// <summary>
    /// Set by LerResposta when a number key was pressed this frame, and cleared after judging.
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
        // Shows the message for five seconds through Mostrar; numbers 1–3 also deactivate the
        // painting, which ends its prompt since both checks in Update need activeSelf.
        mensagem.text = "O quadro " + i + " foi coletado";
        StartCoroutine(Mostrar());
        switch (i)
        {
            case 1:
                quadro01.SetActive(false);
                break;
            case 2:
                quadro02.SetActive(false);
                break;
            case 3:
                quadro03.SetActive(false);
                break;
            default:
                break;
        }
    }

    private int LerResposta() //serve para ler a resposta do usuário
    {
        for (int i = 0; i < 4; i++)
        {
            // KeyCode.Alpha1 through Alpha4 are consecutive, so i = 2 tests Alpha3 and returns 3,
            // matching the 1-based alternativaCorreta.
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
        // Next's upper bound is exclusive, so every index 0..Count−1 can be picked, repeats
        // included.
        return perguntasList[rnd.Next(0, perguntasList.Count)];

    }

    // Update is called once per frame
    void Update()
    {
        // percorre na lista de coletáveis
        foreach (Transform quadro in Quadros)
        {
            // Example: at 2.0 units from Quadro01 and 3.0 from Quadro02, Quadro01 stays stored
            // because Quadro02's branch clears only when it is the stored one.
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
                case "Quadro01":
                    tecla = "Z";
                    break;
                case "Quadro02":
                    tecla = "X";
                    break;
                case "Quadro03":
                    tecla = "C";
                    break;
            }

            caputure.text = string.Format(msgFormatado, tecla);
        }

        if (quadroProximo != null && quadroProximo.activeSelf)
        {
            string nomeColetavel = quadroProximo.name;

            // Key and painting name must both match, so Z does nothing near Quadro02; the panel
            // texts read four alternativas.
            if (Input.GetKeyDown(KeyCode.Z) && nomeColetavel == "Quadro01")
            {
                estadoPainel = true;
                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 1;
            }
            else if (Input.GetKeyDown(KeyCode.X) && nomeColetavel == "Quadro02")
            {
                estadoPainel = true;

                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 2;
            }
            else if (Input.GetKeyDown(KeyCode.C) && nomeColetavel == "Quadro03")
            {
                estadoPainel = true;

                esc = RetornaAleatorio();
                panelPerguntas.SetActive(true);

                pergunta.text = esc.enunciado;
                a1.text = esc.alternativas[0];
                a2.text = esc.alternativas[1];
                a3.text = esc.alternativas[2];
                a4.text = esc.alternativas[3];

                itemColetado = 3;
            }
        }
        else {
            panelColetar.SetActive(false);
        }

        if (estadoPainel) // se o painel estiver ativo, a resposta será atribuída à 'int resultado'.
        {
            int resultado = LerResposta(); // se o painel estiver aberto, verifica a resposta do usuário.
            if (respostaMarcada)
            {
                if (esc.alternativaCorreta == resultado)
                {
                    // Counts the capture; the icon at itemColetado − 1 then turns opaque white,
                    // e.g. painting 2 recolors imagens[1].
                    totalItensColetado++;

                    //atualiza o placar
                    imagens[itemColetado - 1].color = new Color32(255, 255, 255, 255);

                    panelPerguntas.SetActive(false);
                    panelColetar.SetActive(false);

                    Destruir(itemColetado);
                    estadoPainel = false;
                    respostaMarcada = false;
                }
                else
                {
                    // A miss keeps the panel open with a new random question for the same
                    // painting, so itemColetado is unchanged.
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

        // Checked every frame, so the load fires on the frame the third capture is counted.
        if (totalItensColetado == 3)
        {
            SceneManager.LoadScene("CasteloScene", LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// Shows panelMensagem for five seconds of scaled time, then hides it.
    /// </summary>
    IEnumerator Mostrar()
    {
        panelMensagem.SetActive(true);
        yield return new WaitForSeconds(5);
        panelMensagem.SetActive(false);
    }
}
