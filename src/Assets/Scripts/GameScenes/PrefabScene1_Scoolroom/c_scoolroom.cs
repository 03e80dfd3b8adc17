/*
 * Runs the classroom scene, where the player first clicks a profession and then an animal. A
 * profession click stores the matching object in the shared c_main and clears key2, so the next
 * Update picks a narration clip in f_sounGazel and plays it through f_gazelSay. When the clip
 * ends, f_gazelSpeakOf sets endSpeak, and the next click passes its tag as PlayerName into the
 * animal half of f_choosProf. A known animal sets the player head sprite and plays a raise-hand
 * animation. Two seconds later f_handsUp marks the player as selected and reopens profession
 * choice.
 */
using UnityEngine;

public class c_scoolroom : MonoBehaviour
{
    public c_main.me_professionTagName tagName;
    public c_main mc_scr;
    Ray ray;
    /// <summary>
    /// f_choosProf reads this field instead of taking a parameter, so it acts on whatever the last
    /// successful raycast in Update hit.
    /// </summary>
    RaycastHit hit;

    Ray m_ray;

    public AudioSource aud_tap;
    public AudioSource aud_prof;


    public GameObject ob_gazel;
    /// <summary>
    /// True from a profession choice until f_handsUp runs; while it is true, clicks are treated as
    /// animal choices.
    /// </summary>
    public bool isChoosProf;
    /// <summary>
    /// False means a narration is pending; Update plays it once and sets this back to true.
    /// </summary>
    public bool key2 = true;
    /// <summary>
    /// False while narration plays; the animal half of f_choosProf waits until f_gazelSpeakOf sets
    /// it true.
    /// </summary>
    public bool endSpeak = true;

    void Start()
    {
        GoogleAnalytics.Instance.LogScreen("Scene ScoolRoom");
    }

    void Update()
    {
        // This is checked every frame, so while b_menu stays true the narration is stopped again
        // on each frame.
        if (Input.GetKeyDown(KeyCode.Escape)|| mc_scr.b_menu) //выход из сцены
        {
            isChoosProf = false;
            aud_prof.Stop();
            mc_scr.b_endOfscene = true;
        }

        // A pending narration is not played once b_endOfscene is set.
        if (!key2 && !mc_scr.b_endOfscene) //звуки и анимация газели
        {
            f_sounGazel();
            f_gazelSay();
            key2 = true;
        }
        if (Input.GetMouseButtonDown(0)) //клик по профессии
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Clicks that hit no collider within 500 units do nothing.
            if (Physics.Raycast(m_ray, out hit, 500f))
            {
                if (isChoosProf)
                {
                    // In the animal phase the clicked tag becomes the name that f_choosProf
                    // matches, and no tap sound plays.
                    mc_scr.PlayerName = hit.collider.tag;
                    f_choosProf();
                }
                else
                {
                    MonoBehaviour.print(1);
                    aud_tap.Play();
                    f_choosProf();
                }
            }
        }
    }
    public void f_choosProf()
    {
        // Each of the nine tags maps to its object in c_main. An unknown tag changes nothing but
        // endSpeak. For example, the tag pilot stores ob_pilot and clears key2, so the next frame
        // plays clip 4.
        if (!isChoosProf)
        {
            endSpeak = false;
            if (hit.collider.tag == "taxi")
            {
                mc_scr.ob_profChoose = mc_scr.ob_taxi;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "fireman")
            {
                mc_scr.ob_profChoose = mc_scr.ob_fireMan;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "pilot")
            {
                mc_scr.ob_profChoose = mc_scr.ob_pilot;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "doctor")
            {
                mc_scr.ob_profChoose = mc_scr.ob_doctor;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "windowcleaner")
            {
                mc_scr.ob_profChoose = mc_scr.ob_windowcleaner;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "astronavt")
            {
                mc_scr.ob_profChoose = mc_scr.ob_astronavt;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "roadRepair")
            {
                mc_scr.ob_profChoose = mc_scr.ob_roadRepair;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "iceCream")
            {
                mc_scr.ob_profChoose = mc_scr.ob_iceCream;
                isChoosProf = true;
                key2 = false;
            }
            if (hit.collider.tag == "library")
            {
                mc_scr.ob_profChoose = mc_scr.ob_library;
                isChoosProf = true;
                key2 = false;
            }
        }
        // The profession branch above clears endSpeak, so this never runs in the same call that
        // picked a profession.
        if (isChoosProf && endSpeak)
        {
            // Each of the six names sets the face from md_playerSpriteFace and plays "raise a
            // hand" on the clicked object, which must have an Animator. Clearing endSpeak blocks
            // more animal clicks during the 2-second wait. Any other tag matches none of the six.
            if (mc_scr.PlayerName == "hippo")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.hippo];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }
            if (mc_scr.PlayerName == "dog")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.dog];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }
            if (mc_scr.PlayerName == "cat")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.cat];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }
            if (mc_scr.PlayerName == "geraf")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.geraf];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }
            if (mc_scr.PlayerName == "enot")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.enot];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }

            if (mc_scr.PlayerName == "pig")
            {
                mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.pig];
                endSpeak = false;
                hit.collider.gameObject.GetComponent<Animator>().Play("raise a hand");
                Invoke("f_handsUp", 2);
            }
            if (!isChoosProf)
            {
                aud_tap.Play();
            }
            mc_scr.b_startPrefab = true;
            mc_scr.PlayerName = string.Empty;
        }
        // Every call ends with b_startPrefab set, whichever branch ran.
        mc_scr.b_startPrefab = true;
    }
    /// <summary>
    /// Invoke calls this 2 seconds after an animal is chosen; clearing isChoosProf sends the next
    /// click back to the profession phase.
    /// </summary>
    void f_handsUp()
    {
        mc_scr.b_playrIsSelect = true;
        isChoosProf = false;
    }
    /// <summary>
    /// Sets the head sprite for PlayerName the same way, but with no animation or delay, then ends
    /// the choice phase at once.
    /// </summary>
    void f_setProf()
    {
        //==============================================================КОСТИЛИИ
        if (mc_scr.PlayerName == "hippo")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.hippo];
        }
        if (mc_scr.PlayerName == "dog")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.dog];
        }
        if (mc_scr.PlayerName == "cat")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.cat];
        }
        if (mc_scr.PlayerName == "pig")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.pig];
        }
        if (mc_scr.PlayerName == "enot")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.enot];
        }
        if (mc_scr.PlayerName == "geraf")
        {
            mc_scr.ob_PlayerHead = mc_scr.md_playerSpriteFace[c_main.me_playerTagName.geraf];
        }
        //==================================================================
        mc_scr.b_startPrefab = true;
        isChoosProf = false;
    }

    //=======ГАЗЕЛЬ=============ГАЗЕЛЬ===========ГАЗЕЛЬ===================ГАЗЕЛЬ=============ГАЗЕЛЬ==============ГАЗЕЛЬ
    public void f_gazelSay()
    {

        // Taps are muted 0.5 seconds in and unmuted when the clip ends. For example, with a
        // 3-second clip, f_gazelSpeakOf runs at 3 seconds.
        Invoke("f_muteTap", 0.5f);
        ob_gazel.GetComponent<Animator>().SetBool("speakOff", false);
        aud_prof.Play();
        ob_gazel.GetComponent<Animator>().Play("speak");
        Invoke("f_gazelSpeakOf", aud_prof.clip.length);

    }
    public void f_muteTap()
    {
        aud_tap.mute = true;
    }
    /// <summary>
    /// Setting endSpeak here is what unlocks the animal phase in f_choosProf.
    /// </summary>
    public void f_gazelSpeakOf()
    {
        aud_tap.mute = false;
        endSpeak = true;
        ob_gazel.GetComponent<Animator>().SetBool("speakOff", true);
    }
    /// <summary>
    /// Maps the chosen object to a clip index: doctor 0, taxi 1, fireman 2, library 3, pilot 4,
    /// roadRepair 5, windowcleaner 6, astronavt 7, iceCream 8. If nothing matches, the previous
    /// clip is kept.
    /// </summary>
    void f_sounGazel()
    {
        if (mc_scr.ob_profChoose == mc_scr.ob_fireMan)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[2];

        }
        if (mc_scr.ob_profChoose == mc_scr.ob_pilot)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[4];
        }
        if (mc_scr.ob_profChoose == mc_scr.ob_doctor)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[0];
        }
        if (mc_scr.ob_profChoose == mc_scr.ob_astronavt)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[7];
        }

        //==========================================================
        if (mc_scr.ob_profChoose == mc_scr.ob_windowcleaner)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[6];


        }
        if (mc_scr.ob_profChoose == mc_scr.ob_iceCream)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[8];
        }
        if (mc_scr.ob_profChoose == mc_scr.ob_roadRepair)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[5];
        }
        if (mc_scr.ob_profChoose == mc_scr.ob_library)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[3];
        }
        if (mc_scr.ob_profChoose == mc_scr.ob_taxi)
        {
            aud_prof.clip = mc_scr.p_sound.ml_actionMadamGazel[1];
        }
    }
}
