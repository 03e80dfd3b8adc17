/*
 * Runs an X-ray room scene, and each copy checks its own object name, so one script serves both
 * the curtain and the button. Clicking the curtain toggles the shared p_door flag. Clicking the
 * button while that flag is set starts a chain of Invoke callbacks that animates the screen, shows
 * a random X-ray image, plays the sound sequence and finally clears the flags. All of this state
 * lives on the shared c_main instance, so every copy sees the same flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class c_doctor : MonoBehaviour
{
    public Animator anim_door , anim_screen, anim_buttonTable,anim_doctor;
    public GameObject anim_helpDoor, ob_playerHeadFolder, ob_palyerHead, ob_palyerHead2;
    public c_main mc_scr;
    public Sprite reng1, reng2, reng3, reng4, reng5, reng6,  rengDefault;
    /// <summary>
    /// Start fills this with keys 1 to 6, matching the range f_spriteReng draws from.
    /// </summary>
    public Dictionary<int, Sprite> md_rengSptits = new Dictionary<int, Sprite>();
    public AudioSource aud_shirma , aud_xrayOn,aud_xrayOff,aud_xrayMake,aud_xrayLoop,aud_Beep;
    public SpriteRenderer rengeSPRD;
    void Start()
    {
        md_rengSptits.Add(1, reng1);
        md_rengSptits.Add(2, reng2);
        md_rengSptits.Add(3, reng3);
        md_rengSptits.Add(4, reng4);
        md_rengSptits.Add(5, reng5);
        md_rengSptits.Add(6, reng6);
    }

 
    void Update()
    {
        // This runs every frame while the flag stays set, so the sounds stay muted until f_prefab
        // unmutes them.
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu)
        {
            mc_scr.b_endOfscene = true;
            aud_xrayOn.mute = true;
            aud_xrayOff.mute = true;
            aud_xrayMake.mute = true;
            aud_xrayLoop.mute = true;
            aud_Beep.mute = true;
            aud_shirma.mute = true;
        }
        // f_prefab clears b_startPrefab itself, so the room resets once per request.
        if (mc_scr.b_startPrefab)
            f_prefab();
    }
    void OnMouseDown()
    {
        // Blocked while reng_work is set, so the curtain cannot move during an X-ray run.
        if (transform.name == "shtora" & !mc_scr.reng_work)
        {
            aud_xrayLoop.Stop();
            anim_helpDoor.SetActive(false);
            if (!mc_scr.p_door)
            {
               
                mc_scr.p_door = true;
                anim_door.Play("stop");
                anim_door.Play("anim");
                aud_shirma.Play();
            }else
            {
                aud_shirma.Play();
                mc_scr.p_door = false;
                anim_door.Play("stop");
            }
        }
        if (transform.name == "knopka")
        {
            anim_helpDoor.SetActive(false);
            // Without the curtain flag, the beep and the hint animation play instead of the scan.
            if (mc_scr.p_door)
            {
                mc_scr.reng_work = true;
                aud_xrayOn.Play();
                // With these delays the X-ray image appears at 1 s and the loop sound starts at
                // 1.6 s. The loop stops at 3.05 s, the screen resets at 4.55 s, and f_shtOff
                // clears both flags at 5.55 s.
                Invoke("f_xrayLoopAud", 1.6f);
                
                anim_buttonTable.Play("stop");
                anim_screen.enabled = true;
                anim_screen.Play("stop");
                anim_doctor.Play("anim");
                anim_buttonTable.Play("anim");
                anim_screen.Play("anim");
                Invoke("f_spriteReng", 1);
            }else
            {
                aud_Beep.Play();
                anim_helpDoor.SetActive(true);
                anim_helpDoor.GetComponent<Animator>().Play("anim");
            }
        }
    }
    void f_xrayLoopAud()
    {
        aud_xrayLoop.Play(); 
        Invoke("f_xrayLoopOff", 1.45f);
    }
    void f_xrayLoopOff()
    {
        aud_xrayLoop.Stop();
        aud_xrayOff.Play(); 
        Invoke("f_defaultScreen", 1.5f);
    }
    void f_defaultScreen()
    {
        rengeSPRD.sprite = rengDefault;
        Invoke("f_shtOff",1);
    }
    void f_shtOff()
    {
        mc_scr.p_door = false;
        mc_scr.reng_work = false;
        anim_door.Play("stop");
    }
    void f_spriteReng()
    {
       anim_screen.enabled = false;
        // The integer overload excludes the upper bound, so i is 1 to 6, always a key in
        // md_rengSptits.
        int i = Random.Range(1 , 7);
        rengeSPRD.sprite = md_rengSptits[i];
        aud_xrayMake.Play();
    }
    public void f_prefab()
    {
        // Copies position, scale and rotation from this room's marker objects onto the shared head
        // objects.
        mc_scr.ob_PlayerHeadForDoctorRoom.transform.position = ob_palyerHead2.transform.position;
        mc_scr.ob_PlayerHeadForDoctorRoom.transform.localScale = ob_palyerHead2.transform.localScale;
        mc_scr.ob_PlayerHeadForDoctorRoom.transform.localRotation = ob_palyerHead2.transform.localRotation;

        aud_xrayOn.mute = false;
        aud_xrayOff.mute = false;
        aud_xrayMake.mute = false;
        aud_xrayLoop.mute = false;
        aud_Beep.mute = false;
        aud_shirma.mute = false;
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        anim_door.Play("stop");
        anim_helpDoor.SetActive(false); 
        rengeSPRD.sprite = rengDefault;
        mc_scr.p_door = false;
        mc_scr.b_startPrefab = false;

    }
}
