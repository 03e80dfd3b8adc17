/*
 * Controls the ice-cream room's exit and the pig's walk. Escape or c_main's menu flag sets key1 as
 * a pending exit. That exit reaches c_main through b_endOfscene only once endGame is also true.
 * c_iceCream clears endGame when a purchase begins, and f_endGame sets it again. f_dadyRotate
 * chains two coroutines that walk the pig out to ob_dadyPointOut and back to ob_dadyStart.
 */
using UnityEngine;
using System.Collections;

public class c_iceDady : MonoBehaviour
{
    public GameObject ob_dady, ob_dadyPointOut, ob_dadyStart;
    public AudioSource aud_fon;
    public GameObject ob_palyer;
    public c_main mc_scr;
    public bool key1;
    public c_iceCream mainIcCr_scr;
    public bool endGame=true;

    private void Start()
    {
        aud_fon.Play();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu==true)
        {
            mainIcCr_scr.key1 = false;
            aud_fon.mute = true;
            ob_dady.GetComponent<Animator>().SetBool("dadyStop", true);
            ob_palyer.GetComponent<Animator>().SetBool("PlayerOff", true);
            ob_dady.GetComponent<Animator>().SetBool("dadyCome", true);
            key1 = true;
        }
        // Example: Escape during a purchase sets key1 while endGame is false, so nothing happens
        // yet; once f_endGame runs, the next frame ends the scene once and clears key1.
        if (endGame==true & key1==true)
        {
            key1 = false;
            mc_scr.b_endOfscene = true;
        }
    }

    public void f_endGame()
    {
        endGame = true;
    }

    public void f_endGameNo()
    {
        endGame = false;
    }

    public void f_dadyRotate()
    {
        ob_dady.transform.Rotate(0, 180, 0, Space.Self);
        StartCoroutine("f_dadyWalk");
    }

    IEnumerator f_dadyWalk()
    {
        while (Vector3.Distance(ob_dady.transform.position, ob_dadyPointOut.transform.position) > 0.01f)
        {
            // Moves at 0.5 units per second and stops within 0.01, so a 2-unit path takes about
            // four seconds; the return walk uses the same speed.
            ob_dady.transform.position = Vector3.MoveTowards(ob_dady.transform.position, ob_dadyPointOut.transform.position, Time.deltaTime * 0.5f);
            yield return null;
        }
        ob_dady.transform.Rotate(0, 180, 0, Space.Self);
        ob_dady.GetComponent<Animator>().SetBool("dadyBack", true);
        StartCoroutine("f_dadyBack");
    }

    IEnumerator f_dadyBack()
    {
        while (Vector3.Distance(ob_dady.transform.position, ob_dadyStart.transform.position) > 0.01f)
        {
            ob_dady.transform.position = Vector3.MoveTowards(ob_dady.transform.position, ob_dadyStart.transform.position, Time.deltaTime * 0.5f);
            yield return null;
        }
        ob_dady.GetComponent<Animator>().SetBool("dadyBack", false);
        ob_dady.GetComponent<Animator>().SetBool("dadyCome", true);
        // Ice-cream clicks are allowed again once the pig is back at its start.
        mainIcCr_scr.key1 = false;
        yield return new WaitForSeconds(0.5f);
        ob_dady.GetComponent<Animator>().SetBool("dadyCome", false);
        ob_dady.GetComponent<Animator>().SetBool("dadyStop", false);
        ob_dady.GetComponent<Animator>().SetBool("dadyBack", false);
    }

    public void f_dadyPrefab()
    {
        ob_dady.GetComponent<Animator>().SetBool("dadyStop", false);
        ob_dady.GetComponent<Animator>().SetBool("dadyCome", false);
        ob_dady.GetComponent<Animator>().SetBool("dadyBack", false);
        ob_dady.transform.localRotation = ob_dadyStart.transform.localRotation;
        ob_dady.transform.position = ob_dadyStart.transform.position;
    }
}
