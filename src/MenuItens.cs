using UnityEngine;

/// <summary>
/// Tab plays the pieces menu's entry animation through the "entrarMenu" trigger on the Animator of
/// the pieces object.
/// </summary>
public class MenuItens : MonoBehaviour
{
    public GameObject pecas;
    private Animator anim;

    private bool estadoMenuPecas;
    private bool abriuMenu=false;
    private float tempo=0f;
    public float tempoExibicao = 2f;

    // Start is called before the first frame update
    void Start()
    {
        // The pieces object must carry an Animator, or every later Tab press fails.
        anim = pecas.GetComponent<Animator>();
        abriuMenu = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Debug.Log("Entrou Aqui");
            anim.SetTrigger("entrarMenu");
        }

    }
}
