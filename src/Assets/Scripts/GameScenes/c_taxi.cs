/*
 * Drives the taxi scene: the same script sits on clickable objects, so a click on the object named
 * rul plays a random track and a click on the one named light toggles the headlights. Flags on
 * c_main start the setup in f_prefab, which starts the background sound and moves the shared
 * player head, and receive the exit signal on Escape or menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class c_taxi : MonoBehaviour
{
    public GameObject ob_lightOn;
    public GameObject ob_lightOff;

    /// <summary>
    /// Headlight state, 0 for off and 1 for on, flipped on each click on light.
    /// </summary>
    public int sum;
    public GameObject ob_playerHeadFolder;
    public GameObject ob_palyerHead;
    public c_main mc_scr;

    public List<AudioSource> ml_audio = new List<AudioSource>();
    public AudioSource m_audioS;
    public AudioSource aud_click;
    public AudioSource aud_fon1;
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so the first track is index 0 or 1, while
        // later picks in OnMouseDown use 0 to 2.
        m_audioS = ml_audio[Random.Range(0, 2)];
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu) //выход из сцены
        {
            aud_fon1.mute = true;
            mc_scr.b_endOfscene = true;
        }
        if (mc_scr.b_startPrefab)//запуск корутин 
        {
            f_prefab();
        }
    }
    public void f_audFon1()
    {
        aud_fon1.mute = false;
        aud_fon1.Play();
    }
    void OnMouseDown()
    {
        MonoBehaviour.print("clik");
        if (this.gameObject.name == "rul") //счет треков
        {
            m_audioS.Play();
            // The next track is chosen after playing, so each click plays the track picked on the
            // previous click.
            m_audioS = ml_audio[Random.Range(0, 3)];
        }
        if (this.gameObject.name == "light") //фары
        {
            aud_click.Play();
            if (sum == 0)
            {
                ob_lightOff.SetActive(false);
                ob_lightOn.SetActive(true);
                sum = 1;
            }
            else
            {
                ob_lightOff.SetActive(true);
                ob_lightOn.SetActive(false);
                sum = 0;
            }
        }
    }
    public void f_prefab()
    {
        f_audFon1();
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;//============делать родителем папку, т.к. родитель всегда видимый на сцене
        mc_scr.b_startPrefab = false;
    }
}
