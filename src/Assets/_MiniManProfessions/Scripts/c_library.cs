/*
 * Runs the library room. Clicks on the stamp or book collider play a player animation and a sound.
 * The shared handBuzy flag on c_main then blocks further clicks until that action's coroutine
 * finishes. When c_main raises b_startPrefab, f_prefab resets the book and stamp through C_Book,
 * frees the hand and places the player head.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_library : MonoBehaviour
{
    public C_Book mc_book;
    public GameObject ob_lamp;
    public GameObject ob_player;
    public c_main mc_scr;
    public GameObject ob_bookWO;
    public GameObject ob_bookW;
    public GameObject ob_stamp;   
    public GameObject ob_palyerHead;
    public GameObject ob_playerHeadFolder;
    public AudioSource m_audioS, aud_Scan;
    public List<AudioSource> ml_audio = new List<AudioSource>();

    private void Start()
    {
        // Random.Range with ints excludes the upper bound, so this picks index 0 to 2 and ml_audio
        // needs at least three entries; later picks use only 0 or 1.
        m_audioS = ml_audio[Random.Range(0, 3)];
    }

    private void Update()
    {
        if (mc_scr.b_startPrefab)
        {
            f_prefab();
        }
    }
    private void OnMouseDown()
    {
        if (this.gameObject.name == "coliderShtamp" & mc_scr.handBuzy == false)
        {
            mc_book.endGame = false;
            mc_scr.handBuzy = true;
            StartCoroutine("f_putStamp");
            
        }
        if (this.gameObject.name == "coliderBook" & mc_scr.handBuzy == false)
        {
            mc_book.endGame = false;
            mc_scr.handBuzy = true;
            ob_player.GetComponent<Animator>().Play("takes the book");
            m_audioS.Play();
            // The next sound is drawn right after playing, so each click plays the one chosen at
            // the previous click.
            m_audioS = ml_audio[Random.Range(0, 2)];
            StartCoroutine("f_bookBack");
        }
    }
    IEnumerator f_lamp()
    {
        yield return new WaitForSeconds(1.5f);
        aud_Scan.Play();
        ob_lamp.GetComponent<Animator>().Play("lamp");
    }
    IEnumerator f_bookBack()
    {
        yield return new WaitForSeconds(2.6f);
        mc_scr.handBuzy = false;
    }
    IEnumerator f_putStamp()
    {
        m_audioS.Play();
        m_audioS = ml_audio[Random.Range(0, 2)];
        ob_player.GetComponent<Animator>().Play("puts a stamp");
        yield return new WaitForSeconds(3f);
        ob_player.GetComponent<Animator>().Play("puts a stamp 1");
        yield return new WaitForSeconds(4.59f);
        ob_player.GetComponent<Animator>().Play("puts a stamp 2");
        yield return new WaitForSeconds(1.32f);
        // The stamp sequence holds the hand for 3 + 4.59 + 1.32 = 8.91 seconds in total, against
        // 2.6 seconds for the book.
        mc_scr.handBuzy = false;
    }

    public void f_prefab()
    {
        mc_scr.handBuzy = false;
        mc_book.f_BookSwitchOff();
        mc_book.f_StampSwitchOn();
        mc_book.f_BookStampSwitchOff();
        mc_book.msr_stamp.enabled = true;
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        mc_scr.b_startPrefab = false;
    }
}
