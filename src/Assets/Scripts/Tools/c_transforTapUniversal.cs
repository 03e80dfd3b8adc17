/*
 * Makes ob_main pulse from Start onward: its x and y scale drop to 95% for 0.2 seconds, come back
 * for 0.2 seconds, and the coroutine then restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_transforTapUniversal : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;

    Ray m_ray;
    public GameObject ob_main;
    Vector3 temp;

    void Start()
    {
        StartCoroutine("f_scale");
    }

    void Update()
    {

    }
    public IEnumerator f_scale()
    {
        // The saved scale is restored after the pause; for example, 2 becomes 1.9 and then 2
        // again.
        temp = ob_main.transform.localScale;
        ob_main.transform.localScale = new Vector3(ob_main.transform.localScale.x * 0.95f, ob_main.transform.localScale.y * 0.95f, ob_main.transform.localScale.z);
        yield return new WaitForSeconds(0.2f);
        ob_main.transform.localScale = temp;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("f_scale");
    }
}
