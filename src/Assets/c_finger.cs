/*
 * Shows a finger-and-circle hint after timeX seconds without a press. f_finger waits, shows both
 * sprites with "fingerNew" for 2 s, hides them and restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_finger : MonoBehaviour
{
    public Animator finger1; 
    public SpriteRenderer ob_finger1, ob_circle1;
    public int timeX = 10;
    void Start()
    {
        StartCoroutine("f_finger");

        
    }

    public void OnMouseDown()
    {
      
    }

    void Update()
    {
      
        // A press or hold restarts the wait, so with timeX 10 the hint appears 10 s after the last
        // touch.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            ob_finger1.enabled = false;
            ob_circle1.enabled = false;
            StopCoroutine("f_finger");
            StartCoroutine("f_finger");
        }
    }

    public IEnumerator f_finger()
    {
        yield return new WaitForSeconds(timeX);
        ob_finger1.enabled = true;
        ob_circle1.enabled = true;
        finger1.Play("fingerNew");
        yield return new WaitForSeconds(2);
        ob_finger1.enabled = false;
        ob_circle1.enabled = false;
        StartCoroutine("f_finger");
    }

}
