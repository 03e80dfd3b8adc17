using System.Collections.Generic;
using UnityEngine;

public class C_Lang : MonoBehaviour
{
    public C_Enums.me_Local me_local;
    public List<AudioClip> ml_actionMadamGazel = new List<AudioClip>(); // the gazel's clips, indexed as c_scoolroom.f_sounGazel reads them
}
