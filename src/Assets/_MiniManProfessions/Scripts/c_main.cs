/*
 * Central scene controller shared by the room scripts. It holds flags such as b_startPrefab,
 * b_endOfscene, b_menu and handBuzy, and the player-head objects that the rooms move around. Start
 * fills the lookup tables from the inspector fields and chooses the initial heads. When
 * b_endOfscene is set, Update returns both heads to their start point and steps back one screen:
 * to the school room when neither it nor the first page is active, otherwise to the first page, or
 * it quits if the first page is already showing. When b_playrIsSelect is set, Update opens the
 * profession room after a short delay and picks a new doctor-room head.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class c_main : MonoBehaviour
{
    public static c_main instance { get; private set; }

    /// <summary>
    /// Maps each head tag to its head object; gazel gets no entry, so indexing with it throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<me_playerTagName, GameObject> md_playerSpriteFace
        = new Dictionary<me_playerTagName, GameObject>();

    /// <summary>
    /// Maps every profession tag to its room object, filled once in Start.
    /// </summary>
    public Dictionary<me_professionTagName, GameObject> md_roomObj = new Dictionary<me_professionTagName, GameObject>();
   
    public GUIText text1;

    public string PlayerName;
    public bool handBuzy;



    public string professionName, nameNextpage;

    public GameObject ob_firstPage;
    public GameObject ob_scoolRoom;
    public GameObject ob_fireMan, ob_pilot, ob_doctor, ob_profChoose, ob_windowcleaner, ob_astronavt, ob_taxi,
   ob_roadRepair, ob_iceCream, ob_library;

    public GameObject ob_headPig, ob_headHippo, ob_headCat, ob_headEnot, ob_headDog, ob_headGeraf,
   ob_pointStartPosHead, ob_PlayerHead, ob_PlayerHeadMainFolder, ob_PlayerHeadForDoctorRoom;

    /// <summary>
    /// b_startPrefab asks the active room script to reset itself in its f_prefab, which sets the
    /// flag back to false; Update handles b_endOfscene and b_playrIsSelect once and then clears
    /// them.
    /// </summary>
    public bool b_endOfscene, b_startPrefab = true, b_playrIsSelect, p_door, waterIsOff;
    private int p_randomHead;

    public string p_SysLanguage;

    public bool timer_flag;
    public Animator anim_water, ma_Lava, anim_waterRepair, anim_dady, anim_library, anim_komet, anim_cloud;
    public C_Lang p_sound;
    public bool b_menu, reng_work;

    private void Start()
    {
        GoogleAnalytics.Instance.LogScreen("Professions Start");

        p_sound = C_Sound.instance.f_ChangeLang(C_Sound.f_GetLang());

        ObtavelPushService.Instance.PSInit("icon_app", "New Message!", string.Empty);

        // ob_profChoose is the room hidden when stepping back to the school room; it starts as the
        // doctor room.
        ob_profChoose = ob_doctor;

        md_roomObj.Add(me_professionTagName.doctor, ob_doctor);
        md_roomObj.Add(me_professionTagName.scoolRoom, ob_scoolRoom);
        md_roomObj.Add(me_professionTagName.fireMan, ob_fireMan);
        md_roomObj.Add(me_professionTagName.firstPage, ob_firstPage);
        md_roomObj.Add(me_professionTagName.pilot, ob_pilot);
        md_roomObj.Add(me_professionTagName.windowcleaner, ob_windowcleaner);
        md_roomObj.Add(me_professionTagName.astronavt, ob_astronavt);
        md_roomObj.Add(me_professionTagName.taxi, ob_taxi);
        md_roomObj.Add(me_professionTagName.roadRepair, ob_roadRepair);
        md_roomObj.Add(me_professionTagName.iceCream, ob_iceCream);
        md_roomObj.Add(me_professionTagName.library, ob_library);

        md_playerSpriteFace.Add(me_playerTagName.cat, ob_headCat);
        md_playerSpriteFace.Add(me_playerTagName.dog, ob_headDog);
        md_playerSpriteFace.Add(me_playerTagName.enot, ob_headEnot);
        md_playerSpriteFace.Add(me_playerTagName.geraf, ob_headGeraf);
        md_playerSpriteFace.Add(me_playerTagName.hippo, ob_headHippo);
        md_playerSpriteFace.Add(me_playerTagName.pig, ob_headPig);
        // The player head starts as hippo and the doctor-room head as dog; f_payerHead2 then tries
        // to replace the doctor-room head with one that matches neither.
        ob_PlayerHead = md_playerSpriteFace[me_playerTagName.hippo];
        b_startPrefab = true;
        ob_PlayerHeadForDoctorRoom = md_playerSpriteFace[me_playerTagName.dog];
        f_payerHead2();
    }

    private void Update()
    {
 
        if (b_endOfscene == true)
        {
            b_menu = false;
            print("ESC");

            // World position is set before reparenting, and the parent setter keeps world
            // position, so the head stays at the start point under the main folder.
            ob_PlayerHead.transform.position = ob_pointStartPosHead.transform.position;
            ob_PlayerHead.transform.parent = ob_PlayerHeadMainFolder.transform;
            ob_PlayerHead.transform.localRotation = ob_pointStartPosHead.transform.localRotation;
            ob_PlayerHead.transform.localScale = ob_pointStartPosHead.transform.localScale;
            
            ob_PlayerHeadForDoctorRoom.transform.position = ob_pointStartPosHead.transform.position;
            ob_PlayerHeadForDoctorRoom.transform.parent = ob_PlayerHeadMainFolder.transform;
            ob_PlayerHeadForDoctorRoom.transform.localRotation = ob_pointStartPosHead.transform.localRotation;
            ob_PlayerHeadForDoctorRoom.transform.localScale = ob_pointStartPosHead.transform.localScale;

            // Only ob_profChoose is hidden in this branch; C_StartGoogle.f_InterStart is called in
            // all three branches.
            if (ob_scoolRoom.activeSelf == false & ob_firstPage.activeSelf == false)
            {
                ob_profChoose.SetActive(false);
                ob_scoolRoom.SetActive(true);
                C_StartGoogle.f_InterStart();
            }
            else
            {
                ob_scoolRoom.SetActive(false);
            if (ob_firstPage.activeSelf == false)
                {
                    ob_firstPage.SetActive(true);
                    ob_firstPage.audio.mute = false;
                    ob_firstPage.audio.Play();
                    C_StartGoogle.f_InterStart();
                }
                else
                {
                C_StartGoogle.f_InterStart();
                Application.Quit();
                }
            
            }
            b_endOfscene = false;
        }
        if (this.b_playrIsSelect == true)
        {
            // f_nextPageStart calls C_StartGoogle.f_InterStart and then runs f_next 0.1 seconds
            // later through Invoke.
            f_nextPageStart();
            b_playrIsSelect = false;
            this.f_payerHead2();
        }
    }

    private void f_fun2() {
    }

    /// <summary>
    /// Draws 1 to 9 because Random.Range excludes its upper bound. Draws 1 to 6 map to cat, dog,
    /// enot, geraf, hippo and pig, and a head already used as the player head or the doctor-room
    /// head makes the method call itself to draw again. Draws of 7 to 9 match no branch and leave
    /// the doctor-room head unchanged. Example: with player hippo and doctor dog, a draw of 5 or 2
    /// retries, and a draw of 1 sets cat.
    /// </summary>
    private void f_payerHead2()
    {
        this.p_randomHead = UnityEngine.Random.Range(1, 10);
        if (this.p_randomHead == 1)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.cat] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.cat])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = this.md_playerSpriteFace[me_playerTagName.cat];
            }
        }
        if (this.p_randomHead == 2)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.dog] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.dog])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = this.md_playerSpriteFace[me_playerTagName.dog];
            }
        }
        if (this.p_randomHead == 3)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.enot] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.enot])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = this.md_playerSpriteFace[me_playerTagName.enot];
            }
        }
        if (this.p_randomHead == 4)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.geraf] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.geraf])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = this.md_playerSpriteFace[me_playerTagName.geraf];
            }
        }
        if (this.p_randomHead == 5)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.hippo] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.hippo])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = md_playerSpriteFace[me_playerTagName.hippo];
            }
        }
        if (this.p_randomHead == 6)
        {
            if (this.ob_PlayerHeadForDoctorRoom == this.md_playerSpriteFace[me_playerTagName.pig] || this.ob_PlayerHead == this.md_playerSpriteFace[me_playerTagName.pig])
            {
                this.f_payerHead2();
            }
            else
            {
                this.ob_PlayerHeadForDoctorRoom = this.md_playerSpriteFace[me_playerTagName.pig];
            }
        }
    }

    private void f_nextPageStart()
    {
        C_StartGoogle.f_InterStart();
        Invoke("f_next", 0.1f);
    }

    public void f_next()
    {
        ob_profChoose.SetActive(true);
        ob_scoolRoom.SetActive(false);
    }

    #region enums

    /// <summary>
    /// The trailing numbers are the underlying enum values.
    /// </summary>
    public enum me_playerTagName
    {
        pig,//0
        hippo,//1
        cat,//2 
        dog, //3 
        enot,//4 
        geraf, //5 
        gazel,//6 
    }

    public enum me_professionTagName
    {
        firstPage,               //0
        scoolRoom,               //1
        fireMan, //2 
        pilot, //3 
        doctor,//4 
        windowcleaner, //5 
        astronavt,//6 
        taxi, //7
        roadRepair, //8
        iceCream, //9
        library//10
    }
    #endregion
}
