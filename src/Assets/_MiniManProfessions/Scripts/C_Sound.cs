/*
 * Holds the language sets of clips. Awake stores the last instance to wake in a static field.
 * f_ChangeLang gives the first C_Lang for a language, or null if there is none. f_GetLang maps the
 * system language to a me_Local, and any language it does not list gives ENG.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Sound : MonoBehaviour
{
    public static C_Sound instance;
    public List<C_Lang> ml_lang = new List<C_Lang>();

    void Awake()
    {
        instance = this;
    }

    public C_Lang f_ChangeLang(C_Enums.me_Local me_local)
    {
        return ml_lang.Find(l => l.me_local == me_local);
    }

    public static C_Enums.me_Local f_GetLang()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                return C_Enums.me_Local.FRA;
            case SystemLanguage.Spanish:
                return C_Enums.me_Local.ISP;
            case SystemLanguage.Portuguese:
                return C_Enums.me_Local.PORT;
            case SystemLanguage.Russian:
                return C_Enums.me_Local.RUS;
            default:
                return C_Enums.me_Local.ENG;
        }
    }
}
