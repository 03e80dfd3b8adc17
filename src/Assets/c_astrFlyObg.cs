/*
 * Flies a clicked rocket or UFO along a fixed route and back. A click on this object's collider
 * reads the tag of ob_mainFly, plays the matching tap and flight sounds, and starts a chain of
 * coroutines: out to ob_end, on to ob_pointToroket2_1 at double speed, then home to ob_start. Each
 * leg moves the object with Vector3.MoveTowards once per frame, and when it arrives it starts the
 * next leg by name. The rocket and UFO chains use the same route and speeds and differ only in
 * their sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_astrFlyObg : MonoBehaviour
{
    public GameObject ob_start;
    public GameObject ob_end;
    public GameObject ob_mainFly;
    public GameObject ob_pointToroket2_1;
    private Ray ray;
    private RaycastHit hit;
    private Ray m_ray;
    public AudioSource aud_fly1, aud_fly2, aud_tap1, aud_tap2;
    void Start()
    {

    }

    void Update()
    {
      
    }
    public void OnMouseDown()
    {
        // A GameObject has one tag, so at most one branch runs, and any other tag makes the click
        // do nothing. Each click starts its own chain, and a chain already running keeps moving
        // the same object.
        if (ob_mainFly.tag == "roket")
        {
            aud_tap1.Play();
            aud_fly1.Play();
            StartCoroutine("f_startRoket");
        }
        if (ob_mainFly.tag == "ufo")
        {
            aud_tap2.Play();
            aud_fly2.Play();
            StartCoroutine("f_startUfo"); 
        }
    }
    IEnumerator f_startRoket()
    {
        // The step is 1 * Time.deltaTime, about 1 unit per second, or about 0.017 units per frame
        // at 60 fps. MoveTowards lands exactly on the target once the gap is no larger than the
        // step, so the 0.01 test ends the loop on arrival.
        while (Vector3.Distance(ob_mainFly.transform.position, ob_end.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_end.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
        StartCoroutine("f_startRoket2");
    }
    IEnumerator f_startRoket2()
    {
        while (Vector3.Distance(ob_mainFly.transform.position, ob_pointToroket2_1.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_pointToroket2_1.transform.position, 1 * Time.deltaTime*2);
            yield return null;
        }
        StartCoroutine("f_backRoket");
    }
    IEnumerator f_backRoket()
    {
        // A zero-second wait still yields, so the return leg starts on a later frame than the one
        // that finished the middle leg.
        yield return new WaitForSeconds(0);
        while (Vector3.Distance(ob_mainFly.transform.position, ob_start.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_start.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
    }
    IEnumerator f_startUfo()
    {
        while (Vector3.Distance(ob_mainFly.transform.position, ob_end.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_end.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
        StartCoroutine("f_startUfo2");
    }
    IEnumerator f_startUfo2()
    {
        while (Vector3.Distance(ob_mainFly.transform.position, ob_pointToroket2_1.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_pointToroket2_1.transform.position, 1 * Time.deltaTime * 2);
            yield return null;
        }
        StartCoroutine("f_backUfo"); 
    }
    IEnumerator f_backUfo()
    {
        yield return new WaitForSeconds(0);
        while (Vector3.Distance(ob_mainFly.transform.position, ob_start.transform.position) > 0.01f)
        {
            ob_mainFly.transform.position = Vector3.MoveTowards(ob_mainFly.transform.position, ob_start.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
    }
}
