/*
 * Runs the window-cleaning scene: clicks on the window raise a click counter that removes dirt
 * layers in stages, while a repeating timer lowers the count when clicking slows. Past the last
 * stage, a chain of coroutines started by name moves a cloud over, plays rain, re-dirties the
 * window layer by layer, resets the count, brings the cloud back and swaps the figure inside the
 * building. Flags on the shared c_main start the reset in f_prefab and receive the end-of-scene
 * signal, which waits while endGame is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_windowcleaner : MonoBehaviour
{

    public GameObject ob_cloud;
    public GameObject ob_dirt1;
    public GameObject ob_dirt2;
    public GameObject ob_dirt3;
    public GameObject ob_dirt4;

    public GameObject ob_palyer;
    public GameObject ob_cloudStart;
    public GameObject ob_cloudEnd;
    Ray ray;
    RaycastHit hit;

    Ray m_ray;
    /// <summary>
    /// Click counter that drives the cleaning stages; clicks raise it, f_change lowers it, and the
    /// finishing chain and f_prefab zero it.
    /// </summary>
    public int p_clikSum;
    public GameObject ob_playerHeadFolder;
    public GameObject ob_palyerHead;
    public c_main mc_scr;

    /// <summary>
    /// Records an exit request until endGame allows the scene to end, so an exit waits for the
    /// cloud to stop moving.
    /// </summary>
    public bool key1;

    public AudioSource aud_rain;//0
    public AudioSource aud_clean;//1
    public AudioSource aud_fon;//2

    public GameObject p_inBldng;
    /// <summary>
    /// Candidates for the figure in the building; f_PlayerInBldng picks indices 0 to 5, so the list
    /// needs at least six entries.
    /// </summary>
    public List<GameObject> l_playerForBldg = new List<GameObject>();
    public GameObject ob_poinInBldng;
    public GameObject ob_poinOutBldng;

    public GameObject ob_folderBuilding;
    public GameObject ob_folderPlayers;

    /// <summary>
    /// Cleared while the cloud travels to its end point and set again by f_prefab or by the cloud
    /// script, gating the end-of-scene signal.
    /// </summary>
    public bool endGame = true;
    void Start()
    {
        endGame = true;
        ob_cloud.transform.position = ob_cloudStart.transform.position;
        // The cleaning sound is started once and afterwards only muted or unmuted, so it has to be
        // playing already.
        aud_clean.Play();
        aud_clean.mute = true; // чтоб не засвечиваться
        ob_palyer.GetComponent<Animator>().Play("idle");
        aud_fon.Play(); //включ фоновой музыки
    }

    void Update()
    {
        // An exit request silences all three sources but only records the request; the end signal
        // itself is sent below.
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu)
        {
            aud_fon.mute = true;
            key1 = true;
            aud_rain.mute = true;
            aud_clean.mute = true;
        }
        // key1 is cleared so the signal reaches c_main once per request.
        if (endGame && key1)
        {
            key1 = false;
            mc_scr.b_endOfscene = true;
        }
        // c_main sets this flag and f_prefab clears it, so the reset runs once each time it is
        // set.
        if (mc_scr.b_startPrefab)//запуск корутин 
        {
            f_prefab();
        }
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray reaches 500 units, and only colliders tagged wc_window count as a click on
            // the window.
            if (Physics.Raycast(m_ray, out hit, 500f))
            {
                if (hit.collider.CompareTag("wc_window"))
                {
                    p_clikSum++;
                    // Each click restarts the decay timer and re-evaluates the cleaning stage.
                    StartCoroutine("f_summDell");
                }
            }
        }
    }

    /// <summary>
    /// Returns the current figure to the players folder at the outside point, then picks a random
    /// one and places it inside the building, where the same figure can come up again. p_inBldng
    /// must be set before the first call.
    /// </summary>
    public void f_PlayerInBldng()
    {
        p_inBldng.transform.parent = ob_folderPlayers.transform;
        p_inBldng.transform.position = ob_poinOutBldng.transform.position; //мем человечка
        p_inBldng = l_playerForBldg[Random.Range(0, 6)];//6 - за раз(число старкомых в массиве)
        p_inBldng.transform.position = ob_poinInBldng.transform.position;
        p_inBldng.transform.parent = ob_folderBuilding.transform;
    }
    //========================================КОРУТИНЫ===================
    public IEnumerator f_chekSummClick1()
    {
        // Two seconds later, a count still at 5 or less drops to zero, the cleaning sound and
        // animation stop and the decay timer halts, so a barely started job is undone.
        yield return new WaitForSeconds(2f);
        if (p_clikSum <= 5)
        {
            p_clikSum = 0;
            aud_clean.mute = true;
            ob_palyer.GetComponent<Animator>().Play("idle");
            StopCoroutine("f_change");
        }
    }
    /// <summary>
    /// Every 3 s a count above 5 loses one click, while a count of 5 or less hands over to
    /// f_chekSummClick1. The coroutine then restarts itself and keeps running until it is stopped
    /// by name.
    /// </summary>
    public IEnumerator f_change()
    {
        yield return new WaitForSeconds(3f);
        if (p_clikSum <= 5)
        {
            StartCoroutine("f_chekSummClick1");
        }
        else
        {
            p_clikSum--;
        }
        StartCoroutine("f_change");
    }
    IEnumerator f_summDell()
    {
        // Stopping before starting keeps a single f_change running, so the 3 s countdown starts
        // over from this click.
        StopCoroutine("f_change");
        StartCoroutine("f_change");
        // Stages by count: 1 to 4 play the clean animation and sound, 5 hides dirt1, 6 to 9 hide
        // dirt2, 10 to 14 hide dirt3, and 16 or more finish the window. For example, the 7th click
        // plays clean2 and hides dirt2.
        if (p_clikSum < 5)
        {
            aud_clean.mute = false;
            ob_palyer.GetComponent<Animator>().Play("clean");
        }//переход от протирания
        if (p_clikSum == 5)
        {
            ob_dirt1.SetActive(false);
        }
        if (p_clikSum > 5 && p_clikSum < 10)
        {
            ob_palyer.GetComponent<Animator>().Play("clean2");
            ob_dirt2.SetActive(false);
        }

        if (p_clikSum >= 10 && p_clikSum < 15)
        {
            ob_palyer.GetComponent<Animator>().Play("clean3");
            ob_dirt3.SetActive(false);
        }

        if (p_clikSum > 15)
        {
            aud_clean.mute = true;
            ob_palyer.GetComponent<Animator>().Play("idle");
            StartCoroutine("f_cloud");
            ob_dirt4.SetActive(false);
            // The figure in the building reacts to the finished window.
            p_inBldng.GetComponent<Animator>().Play("raise a hand");
        }
        yield return null;
    }

    IEnumerator f_cloud() //анимация тучек
    {
        if (p_clikSum > 15)
        {
            // MoveTowards with Time.deltaTime moves the cloud one unit per second until it is
            // within 0.01 of the end point.
            while (Vector3.Distance(ob_cloud.transform.position, ob_cloudEnd.transform.position) > 0.01f)
            {
                // Holds back the exit for as long as the cloud is moving.
                endGame = false;
                ob_cloud.transform.position = Vector3.MoveTowards(ob_cloud.transform.position, ob_cloudEnd.transform.position, Time.deltaTime);
                yield return null;
            }
            StartCoroutine("f_moveCloud");
        }
    }

    IEnumerator f_moveCloud()
    {
        MonoBehaviour.print(555);
        // Half a second after the cloud arrives, the rain starts and the re-dirtying chain begins.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("f_dirtWindow");
        aud_rain.mute = false;
        aud_rain.Play();
        ob_cloud.GetComponent<Animator>().Play("rain");


    }

    /// <summary>
    /// Chain of four steps, half a second apart, that restores the dirt layers in the order 4, 3,
    /// 2, 1, so the window is fully dirty about two seconds after it starts.
    /// </summary>
    IEnumerator f_dirtWindow()
    {
        yield return new WaitForSeconds(0.5f);
        ob_dirt4.SetActive(true);
        StartCoroutine("f_dirtWindow1");
    }
    IEnumerator f_dirtWindow1()
    {
        yield return new WaitForSeconds(0.5f);
        ob_dirt3.SetActive(true);
        StartCoroutine("f_dirtWindow2");
    }
    IEnumerator f_dirtWindow2()
    {
        yield return new WaitForSeconds(0.5f);
        ob_dirt2.SetActive(true);
        StartCoroutine("f_dirtWindow3");
    }
    IEnumerator f_dirtWindow3()
    {
        yield return new WaitForSeconds(0.5f);
        ob_dirt1.SetActive(true);
        // The reset count makes the next click start from the first stage, and a new figure goes
        // into the building.
        p_clikSum = 0;
        StartCoroutine("f_cloudBack");
        f_PlayerInBldng();
    }

    IEnumerator f_cloudBack()
    {
        // The cloud stays 1.5 s after the window is dirty, then returns to its start at one unit
        // per second with the rain muted.
        yield return new WaitForSeconds(1.5f);
        while (Vector3.Distance(ob_cloud.transform.position, ob_cloudStart.transform.position) > 0.01f)
        {
            aud_rain.mute = true;
            ob_cloud.transform.position = Vector3.MoveTowards(ob_cloud.transform.position, ob_cloudStart.transform.position, Time.deltaTime);
            yield return null;
        }
    }
    /// <summary>
    /// Resets the scene for a new run: a new figure goes into the building, every sound except the
    /// background is muted, all dirt layers are shown, and the cloud is stopped and returned to its
    /// start. It then copies the local placeholder's transform onto the shared player head from
    /// c_main and parents the head to the local folder. Clearing b_startPrefab at the end stops
    /// Update from running it again.
    /// </summary>
    public void f_prefab()
    {
        f_PlayerInBldng();
        aud_fon.mute = false;
        endGame = true;
        p_clikSum = 0;
        aud_rain.mute = true;
        aud_clean.mute = true;
        ob_palyer.GetComponent<Animator>().Play("idle");
        ob_cloud.GetComponent<Animator>().SetBool("cloudOff", false);
        ob_dirt4.SetActive(true);
        ob_dirt3.SetActive(true);
        ob_dirt2.SetActive(true);
        ob_dirt1.SetActive(true);
        ob_cloud.GetComponent<Animator>().Play("stop");
        ob_cloud.transform.position = ob_cloudStart.transform.position;
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;//============делать родителем папку, т.к. родитель всегда видимый на сцене
        mc_scr.b_startPrefab = false;
    }
}
