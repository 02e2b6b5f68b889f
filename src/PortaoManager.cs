using UnityEngine;

public class PortaoManager : MonoBehaviour
{
    
    private Animator a;
    // Start is called before the first frame update
    void Start()
    {
        a = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once Abrir is set it is never reset here, so the gate stays open.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            a.SetBool("Abrir", true);
        }
    }
}
