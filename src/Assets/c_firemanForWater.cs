using UnityEngine;

public class c_firemanForWater : MonoBehaviour
{
    public c_fireman mc_fireman;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void f_waterOff()
    {
        if(mc_fireman.b_endGame)
        {
            print("change"); 
            mc_fireman.b_waterOff = true;
        }
    }
}
