/*
 * Runs the firefighter scene. Taps on the firefighter raise a water level held in sumClick, which
 * picks the spray animation and water sound and decays on a 2-second timer. At the strongest
 * level, f_dellFire hides the five fire sprites one by one, and at lower levels f_burn relights
 * them. f_prefab resets everything when c_main sets b_startPrefab. Escape or the menu turns the
 * water off, and once c_firemanForWater.f_waterOff sets b_waterOff, Update raises b_endOfscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_fireman : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    private Ray m_ray;
    public Animator anim_fireMan;
    public int sumClick; 
    public GameObject ob_fire1, ob_fire2, ob_fire3, ob_fire4, ob_fire5;
    public bool key1 ,b_endGame;
    public AudioSource aud_fire, aud_water1, aud_water2, aud_water3;
    public bool b_waterOff;
    /// <summary>
    /// Index of the next fire to put out, counting down from 5 to 1; f_burn can raise it to 6.
    /// </summary>
    public int p_fireDell = 5;
    public GameObject ob_playerHeadFolder, ob_palyerHead;
    public c_main mc_scr;

    void Start()
    {
        aud_fire.Play();

        aud_fire.mute = false;
        aud_water1.Play();
        aud_water2.Play();
        aud_water3.Play();
        f_chSoundWater();
    }

    void Update()
    {
        // Needs both the exit request and the water-off report, and clears both so the end is
        // signalled once. Taps are ignored while b_endGame is set.
        if (b_waterOff & b_endGame)
        {
            b_endGame = false;
            b_waterOff = false;
            mc_scr.b_endOfscene = true;
        }

        if (mc_scr.b_startPrefab)
            f_prefab();
        f_chSoundWater();
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu)
        {
            anim_fireMan.SetBool("waterOff", true);
            sumClick = 0;
             b_endGame = true;
            aud_fire.mute = true;
            aud_water1.mute = true;
            aud_water2.mute = true;
            aud_water3.mute = true;
        }
        if (Input.GetMouseButtonDown(0) & !b_endGame)
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out hit, 500))
            {
                if (hit.collider.CompareTag("col for FireMan"))
                {
                    // Restarting f_changeWater on every tap means the level decays only after 2 s
                    // with no taps.
                    StopCoroutine("f_changeWater");
                    sumClick++;
                    StartCoroutine("f_waterAnim");
                    StartCoroutine("f_changeWater");
                }
            }
        }
    }
    /// <summary>
    /// Taps 1 to 3 play "water 1", taps 4 to 6 play "water 2", and 7 or more play "water 3" and set
    /// key1, which f_dellFire needs and which blocks f_burn.
    /// </summary>
    IEnumerator f_waterAnim()
    {
        if (sumClick <= 3)
        {
            b_waterOff = false;
            anim_fireMan.Play("water 1");
        }

        if (sumClick > 3 & sumClick <= 6)
        {  
            anim_fireMan.Play("water 2");
            key1 = false;
        }
        if (sumClick > 6)
        {
            key1 = true;
            anim_fireMan.Play("water 3");
        }
        yield return null;
    }
    /// <summary>
    /// Acts only at exactly 0, 1, 4 and 7; other values keep the previous mute state, so at 5 the
    /// level-two sound still plays. Taps add one at a time and the decay lands on 4 and 1, so every
    /// level change passes through these values.
    /// </summary>
    void f_chSoundWater()
    {
        if (sumClick == 0)
            aud_water1.mute = true;
        if (sumClick == 1)
        {
            aud_water2.mute = true;
            aud_water3.mute = true;
            aud_water1.mute = false;
        }
        if (sumClick == 4)
        {
            aud_water1.mute = true;
            aud_water3.mute = true;
            aud_water2.mute = false;
        }
        if (sumClick == 7)
        {
            aud_water2.mute = true;
            aud_water1.mute = true;
            aud_water3.mute = false;
        }
    }
    IEnumerator f_changeWater()
    {
        // Example: 8 quick taps give "water 3". With no more taps, the count drops to 4 after 2 s,
        // to 1 after 4 s and to 0 (idle) after 6 s. The drop to 4 leaves key1 true.
        yield return new WaitForSeconds(2);
        if (sumClick <= 3)
        {
            sumClick = 0;
            anim_fireMan.Play("idle");
        }

        if (sumClick > 3 & sumClick <= 6)
        {
            sumClick = 1;
            anim_fireMan.Play("water 1");
            key1 = false;
        }
        if (sumClick > 6)
        {
            sumClick = 4;
            anim_fireMan.Play("water 2");
        }

        StartCoroutine("f_changeWater");
    }
    IEnumerator f_dellFire()
    {
        yield return new WaitForSeconds(2);
#region WaterOn oFF
        // Every 2 s at full water, hides the fire at p_fireDell and counts down. At 1 the fire
        // sound is muted too, so five ticks (10 s) clear all five fires.
        if (key1 & sumClick > 6)
        {
            if (p_fireDell == 5)
            {
                ob_fire5.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (p_fireDell == 4)
            {
                ob_fire4.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (p_fireDell == 3)
            {
                ob_fire3.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (p_fireDell == 2)
            {
                ob_fire2.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (p_fireDell == 1)
            {
                ob_fire1.GetComponent<SpriteRenderer>().enabled = false;
                aud_fire.mute = true;
            }
            if (p_fireDell > 0)
                p_fireDell--;
        }
        #endregion
        StartCoroutine("f_dellFire");
    }
    IEnumerator f_burn()
    {
        yield return new WaitForSeconds(2);
#region WaterOn oFF
        // Every 2 s while key1 is false, shows the fire at the current p_fireDell and counts up to
        // at most 6. After fires 5 and 4 go out, p_fireDell is 3, so the relights go to 3, then 4,
        // then 5.
        if (!key1)
        {
            if (p_fireDell == 5)
            {
                ob_fire5.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (p_fireDell == 4)
            {
                ob_fire4.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (p_fireDell == 3)
            {
                ob_fire3.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (p_fireDell == 2)
            {
                ob_fire2.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (p_fireDell == 1)
            {
                ob_fire1.GetComponent<SpriteRenderer>().enabled = true;
                aud_fire.mute = false;
            }
            if (p_fireDell < 6)
                p_fireDell++;
        }
        #endregion
        StartCoroutine("f_burn");
    }
    public void f_prefab()
    {
        anim_fireMan.SetBool("waterOff", false);
        aud_fire.Play();
        aud_fire.mute = false;
        f_chSoundWater();
        b_endGame = false;
        ob_fire1.GetComponent<SpriteRenderer>().enabled = true;
        ob_fire2.GetComponent<SpriteRenderer>().enabled = true;
        ob_fire3.GetComponent<SpriteRenderer>().enabled = true;
        ob_fire4.GetComponent<SpriteRenderer>().enabled = true;
        ob_fire5.GetComponent<SpriteRenderer>().enabled = true;
        sumClick = 0;
        anim_fireMan.Play("idle");
        // Both loops wait 2 s before their first check, so setting p_fireDell after starting them
        // still takes effect in time.
        StartCoroutine("f_dellFire");
        StartCoroutine("f_burn");
        p_fireDell = 5;
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        mc_scr.b_startPrefab = false;
    }
}
