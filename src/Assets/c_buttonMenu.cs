using UnityEngine;

public class c_buttonMenu : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    private Ray m_ray;
    public c_main mc_scr;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out hit, 500))
            {
                if (hit.collider.CompareTag("menu"))
                    mc_scr.b_menu = true;
            } 
        }
    }
}
