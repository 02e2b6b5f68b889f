using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Slider lifeplayerBar;
    public Slider stamineBar;
    public float decrease;
    public float increase;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sprinting costs decrease per frame and walking still adds increase/2, so the net drain
        // is decrease minus increase/2, e.g. 1 minus 0.25 for increase 0.5.
        if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W))
        {
            stamineBar.value -= decrease;
        }

        // Gain is half while W is held and full otherwise; the Slider clamps the value to its
        // range.
        if (Input.GetKey(KeyCode.W))
        {
            stamineBar.value += increase / 2;
        }
        else
        {
            stamineBar.value += increase;
        }
    }
}
