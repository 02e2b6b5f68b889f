using UnityEngine;

public class CabineController : MonoBehaviour
{
    Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once per press of the 8 key. The Animator needs a "start" trigger.
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            anim.SetTrigger("start");
        }
    }
}
