/*
 * Runs the space scene: a rotating planet, seven tappable volcanoes, a looping comet and the exit
 * and reset handshake with c_main. Each frame Update reads shared flags on mc_scr. b_startPrefab
 * makes f_prefab reset the scene, and Escape or b_menu can lead to b_endOfscene being raised. A
 * left click raycasts from the camera and, by the hit tag, plays that volcano's animation and
 * sounds. The rocket, UFO and lava coroutines act on timers and hand off to each other by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class c_astronavt : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
     private Ray m_ray;
    /// <summary>
    /// Set true only in Start and cleared by any volcano tap. Together with key1, it decides
    /// whether an exit request is passed on to c_main.
    /// </summary>
    public bool endGame = true;
    public GameObject ob_planet;
    public GameObject ob_roket;
    public GameObject ob_pointToroket;
    public GameObject ob_pointRoketStart;
    public GameObject ob_pointToroket2_1;
    public GameObject ob_ufo;
    public GameObject ob_pointUfo;
    public GameObject ob_pointUfoStart;
    public Animator anim_lava;
    public Animator anim_lava2;
    public Animator anim_lava3;
    public Animator anim_lava4;
    public Animator anim_lava5;
    public Animator anim_lava6;
    public Animator anim_lava7;
    public int xx;


    public GameObject ob_kometa;
    public GameObject ob_playerHeadFolder;
    public GameObject ob_palyerHead;
    public c_main mc_scr;
    public AudioSource aud_fly1 , aud_fly2, aud_fly3 ,aud_tap1, aud_tap2, aud_tap3, aud_vulkan;

    public bool key1;
    public AudioSource aud_fon;
    void Start()
    {

        endGame = true;
        StartCoroutine("f_kometa");

        aud_fon.Play();

    }

    void Update()
    {
        // Escape or the shared menu flag mutes the background and records the request in key1,
        // which stays set until the check below consumes it.
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu)
        {
            aud_fon.mute = true;
            key1 = true;
        }
        // & on two bools gives the same result as &&. The end of scene is signalled only while
        // endGame is still true, and key1 is cleared so the signal fires once per request.
        if (endGame & key1)
        {
            key1 = false;
            mc_scr.b_endOfscene = true;
        }

        if (mc_scr.b_startPrefab)
            f_prefab();
// Rotates a fixed 0.2 degrees about z per frame, so the speed follows the frame rate: 12 degrees
// per second at 60 fps.
ob_planet.transform.Rotate(new Vector3(0, 0, 0.2f));
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Rays reach 500 units. The seven tag checks are separate ifs, but a collider has one
            // tag, so one volcano reacts per click. Each volcano has its own Animator, and all of
            // them share the same two sounds.
            if (Physics.Raycast(m_ray, out hit, 500))
            {
                if (hit.collider.CompareTag("Lava"))
                {
                     endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava.Play("lava"); 
                }
                if (hit.collider.CompareTag("lava2"))
                {
                    endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava2.Play("lava"); 
                }
                if (hit.collider.CompareTag("lava3"))
                {
                    endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava3.Play("lava"); 
                }
                if (hit.collider.CompareTag("lava4"))
                {
                  endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava4.Play("lava");
                }
                if (hit.collider.CompareTag("lava5"))
                {
                    endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava5.Play("lava");
                }
                if (hit.collider.CompareTag("lava6"))
                {
                    endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava6.Play("lava");
                }
                if (hit.collider.CompareTag("lava7"))
                {
                    endGame = false;
                    aud_tap3.Play();
                    aud_vulkan.Play();
                    anim_lava7.Play("lava");
                }
            }
        }
    }



    IEnumerator f_startRoket()
    {
        
         // The rocket reaches ob_pointToroket at 1 unit per second and waits 1 s. It then flies to
         // ob_pointToroket2_1, and f_backRoket waits 6 s before returning it to
         // ob_pointRoketStart.
         while (Vector3.Distance(ob_roket.transform.position, ob_pointToroket.transform.position) > 0.01f)
         {
           

             ob_roket.transform.position = Vector3.MoveTowards(ob_roket.transform.position, ob_pointToroket.transform.position, 1 * Time.deltaTime); 
             yield return null;
         }
         print(23);
        yield return new WaitForSeconds(1);
         StartCoroutine("f_startRoket2");
    }
    IEnumerator f_startRoket2()
    {
        print(444);
        while (Vector3.Distance(ob_roket.transform.position, ob_pointToroket2_1.transform.position) > 0.01f)
        {
            ob_roket.transform.position = Vector3.MoveTowards(ob_roket.transform.position, ob_pointToroket2_1.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
        StartCoroutine("f_backRoket");

    }
    IEnumerator f_backRoket()
    {

        print(888);
        yield return new WaitForSeconds(6);
        while (Vector3.Distance(ob_roket.transform.position, ob_pointRoketStart.transform.position) > 0.01f)
        {
            ob_roket.transform.position = Vector3.MoveTowards(ob_roket.transform.position, ob_pointRoketStart.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// The UFO flies to ob_pointUfo, and f_backUfo returns it to ob_pointUfoStart after a 6 s
    /// pause.
    /// </summary>
    IEnumerator f_startUfo()
    {

        while (Vector3.Distance(ob_ufo.transform.position, ob_pointUfo.transform.position) > 0.01f)
        {
            ob_ufo.transform.position = Vector3.MoveTowards(ob_ufo.transform.position, ob_pointUfo.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
        StartCoroutine("f_backUfo"); 
    }
    
    IEnumerator f_backUfo()
    {
        yield return new WaitForSeconds(6);
        while (Vector3.Distance(ob_ufo.transform.position, ob_pointUfoStart.transform.position) > 0.01f) 
        {
            ob_ufo.transform.position = Vector3.MoveTowards(ob_ufo.transform.position, ob_pointUfoStart.transform.position, 1 * Time.deltaTime);
            yield return null;
        }
    }
    IEnumerator f_startLava()
    {
        
        yield return new WaitForSeconds(1.05f);
        anim_lava.Play("stop");
    }

    /// <summary>
    /// Loops the comet: 5 s in "stop", then 10 s after starting "komMain", then the coroutine
    /// restarts itself, so one cycle lasts 15 s.
    /// </summary>
    IEnumerator f_kometa()
    {
        ob_kometa.GetComponent<Animator>().Play("stop");
        yield return new WaitForSeconds(5);
       
        ob_kometa.GetComponent<Animator>().Play("komMain");
        yield return new WaitForSeconds(10);
        StartCoroutine("f_kometa");

    }
    /// <summary>
    /// Resets the scene on request. It unmutes the background, stops the first volcano, starts the
    /// comet loop, and puts the UFO and rocket at their start points. It then moves the shared
    /// player head into this scene's folder with this scene's position and scale. Clearing
    /// b_startPrefab last makes Update run this once per request.
    /// </summary>
    public void f_prefab()
    {
        aud_fon.mute = false;
        anim_lava.Play("stop");
        StartCoroutine("f_kometa"); 

        ob_ufo.transform.position = ob_pointUfoStart.transform.position;
        ob_roket.transform.position = ob_pointRoketStart.transform.position;
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        mc_scr.b_startPrefab = false;

    }
}
