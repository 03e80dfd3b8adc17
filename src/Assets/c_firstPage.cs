/*
 * Handles the title page: a click raycasts from the camera and acts on the hit collider's tag or
 * name. While the language panel is closed (key1 false), the play, store, rating and sound buttons
 * work and Escape raises b_endOfscene on c_main. Opening the panel sets key1, so only the language
 * tags respond until one is chosen. Play switches rooms after a short delay through f_next.
 */
using UnityEngine;

public class c_firstPage : MonoBehaviour
{
    public c_main mc_scr;
    public AudioSource audio_start;
    public AudioSource audio_button;

    private Ray ray;
    private RaycastHit hit;
    private Ray m_ray;
    public GameObject ob_flags;
    public bool key1;
    public AudioSource aud_fon;
    private bool audOff;
    public SpriteRenderer buttonAud;
    public Sprite spr_audOn, spr_audOff;
    void Start()
    {
        aud_fon.Play();
        // key1 starts false, so the main buttons respond from the first frame.
        key1 = false;
    }

    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) & !key1)
        {
            mc_scr.b_endOfscene = true;
            print("EXIT ! "); 
        } 

        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out hit, 500))
            {

                if (!key1)

                {
                    if (hit.collider.name == "new")
                        Application.OpenURL("market://details?id=com.RalveLia.KidsLearnProfessios3");
                    if (hit.collider.CompareTag("buttonPlay"))
                    {
                        audio_start.Play();
                        // The 1.15 s delay lets the start sound play before f_next switches rooms.
                        Invoke("f_next", 1.15f);
                        
                    }
                    if (hit.collider.CompareTag("flags"))
                        f_flags();

                    // audOff starts false, so the first tap mutes, and each later tap flips the
                    // state.
                    if (hit.collider.CompareTag("buttonAudOff"))
                    {
                        if (!audOff)
                        {
                            f_audOff();
                        }
                        else
                        {
                            f_audOn();
                        } 
                    }

                    if (hit.collider.CompareTag("butonPsv"))
                        Application.OpenURL("market://search?q=pub:%22Hippo+Kids+Games%22");
                    if (hit.collider.CompareTag("buttonRate"))
                        Application.OpenURL("market://details?id=com.RalveLia.KidsLearnProfessios1");
                    if (hit.collider.CompareTag("buttonPro"))
                    {
                        print(1);
                        Application.OpenURL("market://details?id=com.Company.");
                    }
                }

                // Language tags are checked outside the key1 test. Each one passes a locale to
                // C_Sound.instance.f_ChangeLang, stores the result in mc_scr.p_sound and closes
                // the panel, which re-enables the main buttons.
                if (hit.collider.CompareTag("langEn"))
                {
                    mc_scr.p_sound = C_Sound.instance.f_ChangeLang(C_Enums.me_Local.ENG);
                    f_flagsOff();
                }
                if (hit.collider.CompareTag("langFr"))
                {
                    mc_scr.p_sound = C_Sound.instance.f_ChangeLang(C_Enums.me_Local.FRA);
                    f_flagsOff();
                }
                if (hit.collider.CompareTag("langSp"))
                {
                    mc_scr.p_sound = C_Sound.instance.f_ChangeLang(C_Enums.me_Local.ISP);
                    f_flagsOff();
                }
                if (hit.collider.CompareTag("langPt"))
                {
                    mc_scr.p_sound = C_Sound.instance.f_ChangeLang(C_Enums.me_Local.PORT);
                    f_flagsOff();
                }
                if (hit.collider.CompareTag("langRus"))
                {
                    mc_scr.p_sound = C_Sound.instance.f_ChangeLang(C_Enums.me_Local.RUS);
                    f_flagsOff();
                }
                
            }
        }
    }
    void f_audOff()
    {
        buttonAud.sprite = spr_audOff;
        // AudioListener.volume is global, so this silences all audio in the app, not just this
        // page.
        AudioListener.volume = 0;
        audOff = true;
    }
    void f_audOn()
    {

        buttonAud.sprite = spr_audOn;
        AudioListener.volume = 1;
        audOff = false;
    }
    void f_flags()
    {
        key1 = true;
        ob_flags.SetActive(true);
    }
    void f_flagsOff()
    {
        key1 = false;
        ob_flags.SetActive(false);

    }
    /// <summary>
    /// Mutes the background, then activates the school room in md_roomObj before deactivating this
    /// page's entry.
    /// </summary>
    void f_next()
    {
        aud_fon.mute = true;
        mc_scr.md_roomObj[c_main.me_professionTagName.scoolRoom].SetActive(true);
        mc_scr.md_roomObj[c_main.me_professionTagName.firstPage].SetActive(false);
    }
}
