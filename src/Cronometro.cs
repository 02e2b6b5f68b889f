using UnityEngine;
using UnityEngine.UI;

public class Cronometro : MonoBehaviour
{
    public Text cronometro;
    public TextAsset TextPerguntas;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Accumulates scaled frame time, so it stops while timeScale is 0 during pause.
        ParametrosExecucao.tempo += Time.deltaTime;

        cronometro.text = string.Format("Tempo: {0:0.000}",ParametrosExecucao.tempo);
       

        
    }


}
