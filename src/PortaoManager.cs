using UnityEngine;

public class PortaoManager : MonoBehaviour
{
    
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once Abrir is set it is never reset here, so the gate stays open.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            anim.SetBool("Abrir", true);
        }
    }
}
