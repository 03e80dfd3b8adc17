/*
 * Runs the road-repair scene: animated water with sounds, a three-lamp traffic light switched by
 * clicks, and a valve that turns the water off and on. The valve state lives in c_main.waterIsOff,
 * so the objects named col and col2, which also carry this script, share it. When c_main raises
 * b_startPrefab, f_prefab resets the water and sounds, moves the shared player head onto this
 * scene's placeholder, and clears the flag. An exit through Escape or the menu stops the water
 * animation and only finishes while endGame is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_repairRoad : MonoBehaviour
{
    public GameObject ob_water;
    public Animator anim_hand;

    public GameObject ob_playerHeadFolder;
    public GameObject ob_palyerHead;
    public c_main mc_scr;

    public AudioSource aud_fon; //0
    public AudioSource aud_water; //1
    public AudioSource aud_off; //2

    public bool key1;
    public bool endGame = true;

    public GameObject temp1;

    Ray ray;
    RaycastHit hit;

    Ray m_ray;

    public Sprite lightGreenLight;
    public Sprite lightGreenDark;
    public Sprite lightRedLight;
    public Sprite lightRedDark;
    public Sprite lightYelowLight;
    public Sprite lightYelowDark;

    public SpriteRenderer lightRed;
    public SpriteRenderer lightGreen;
    public SpriteRenderer lightYelow;

    void Start()
    {
        aud_fon.Play();
        aud_water.Play();
        ob_water.GetComponent<Animator>().Play("w1");
        temp1.transform.localScale = ob_water.transform.localScale;
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out hit, 500f))
            {
                // Each lamp tag lights that lamp and darkens the other two, so the clicked lamp
                // ends up as the only lit one.
                if (hit.collider.tag == "lightRed")
                {
                    lightGreen.sprite = lightGreenDark;
                    lightYelow.sprite = lightYelowDark;
                    lightRed.sprite = lightRedLight;
                }

                if (hit.collider.tag == "lightYelow")
                {
                    lightGreen.sprite = lightGreenDark;
                    lightYelow.sprite = lightYelowLight;
                    lightRed.sprite = lightRedDark;
                }

                if (hit.collider.tag == "lightGreen")
                {
                    lightGreen.sprite = lightGreenLight;
                    lightYelow.sprite = lightYelowDark;
                    lightRed.sprite = lightRedDark;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu) //выход из сцены
        {
            ob_water.GetComponent<Animator>().SetBool("waterOff", true);
            key1 = true;
        }
        // Clicking the valve clears endGame, after which this block no longer completes the exit.
        if (endGame && key1) //выход из сцены
        {
            aud_fon.mute = true;
            aud_water.mute = true;
            aud_off.mute = true;
            key1 = false;
            ob_water.GetComponent<Animator>().Play("w2");
            mc_scr.b_endOfscene = true;


        }
        if (mc_scr.b_startPrefab)//условия корутин
        {
            f_prefab();
        }
    }
    void OnMouseDown()
    {
        // Both branches run on whichever object carries this script and are told apart by its
        // name. The shared waterIsOff flag keeps col and col2 from repeating an action.
        if (gameObject.name == "col" && !mc_scr.waterIsOff) //выключатель воды
        {
            mc_scr.waterIsOff = true;
            anim_hand.Play("valve");

            aud_off.mute = false;
            aud_off.Play();
            StartCoroutine("f_waterOf");
            endGame = false;
        }
        if (gameObject.name == "col2" && mc_scr.waterIsOff) //включатель воды
        {
            aud_water.mute = false;

            ob_water.GetComponent<Animator>().Play("w3");

            mc_scr.waterIsOff = false;
        }
    }
    /// <summary>
    /// The valve animation runs for 1.4 seconds before the water stops, and the water sound is
    /// muted 1.02 seconds later, 2.42 seconds after the click.
    /// </summary>
    IEnumerator f_waterOf()
    {
        yield return new WaitForSeconds(1.4f);
        anim_hand.Play("idle");
        ob_water.GetComponent<Animator>().Play("w2");
        yield return new WaitForSeconds(1.02f);
        aud_water.mute = true;
    }
    public void f_prefab()
    {
        ob_water.transform.localScale = new Vector3(1.5f, 1.5f, 1);

        aud_water.mute = false;
        aud_fon.mute = false;
        anim_hand.Play("idle");
        ob_water.SetActive(true);
        ob_water.GetComponent<Animator>().Play("w1");
        ob_water.GetComponent<Animator>().SetBool("waterOff", false);
        // Position, scale and rotation are copied before reparenting; Unity's parent setter keeps
        // the resulting world pose.
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        // Clearing the flag makes this reset run once per request.
        mc_scr.b_startPrefab = false;
    }
}
