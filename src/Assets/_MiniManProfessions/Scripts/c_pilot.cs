/*
 * Runs the pilot room: backgrounds shifted by holding the mouse, engine sounds, and three
 * passengers. Holding the button above world y = 0 shifts the backgrounds and the start and end
 * markers down, and holding it below shifts them up, within limits set by ob_bgUpPoint and
 * ob_bgDownPoint. Meanwhile f_sounds swaps the engine sound for a climb or descent sound.
 * f_prefab, run when c_main raises b_startPrefab, seats three distinct random passengers, restarts
 * the sounds and starts two coroutines that take turns scrolling the backgrounds toward ob_endPos.
 * Escape or c_main's menu flag requests the end of the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class c_pilot : MonoBehaviour
{

    /// <summary>
    /// Pool of passenger objects; picks use indices 0 to 8, so it needs at least nine entries.
    /// </summary>
    public List<GameObject> l_playerForBldg = new List<GameObject>();


    public GameObject ob_plain;
    public GameObject ob_bg1, ob_bg2;
    public GameObject ob_bgDownPoint, ob_bgUpPoint;
    public GameObject ob_startPos, ob_endPos;
    private Vector3 _pos;
    private Ray ray;
    private RaycastHit hit;
    private Ray m_ray;
    public GameObject ob_playerHeadFolder;
    public GameObject ob_palyerHead;
    public GameObject ob_tempPos1;
    public AudioSource aud_up, aud_down, aud_fly;
    private bool key1;
    public c_main mc_scr;
    public GameObject player1, player2, player3, ob_poinPlain1, ob_poinPlain2,
        ob_poinPlain3, ob_poinOutBldng, ob_folderBuilding, ob_folderPlayers;
  
    private void Start()
    {
        ob_bg1.transform.position = ob_startPos.transform.position;
        ob_tempPos1.transform.position = ob_startPos.transform.position;
        aud_fly.Play();
        // All three sources keep playing from the start and are switched only through their mute
        // flags, so the audible one changes without restarting a clip.
        aud_up.Play();
        aud_down.Play();
        aud_fly.mute = false;
        aud_up.mute = true;
        aud_down.mute = true;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu)
        {
            // The request goes to c_main, whose Update resets the heads and changes screens; all
            // three sounds are stopped here.
            mc_scr.b_endOfscene = true;
            aud_fly.mute = true;
            aud_up.mute = true;
            aud_down.mute = true;
            aud_fly.Stop();
            aud_up.Stop();
            aud_down.Stop();
        }

        if (mc_scr.b_startPrefab)
        {
            f_prefab();
        }

        if (Input.GetMouseButton(0))
        {
            // Converts the mouse position to world coordinates; only its y decides the direction,
            // with 0 as the dividing line.
            _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (_pos.y > 0)
            {
                if (key1 == false)
                {
                    key1 = true;
                }
                f_sounds();

                // ob_startPos moves with the backgrounds, so its height tracks how far they have
                // shifted: at 0.02 units per frame, a 1-unit gap to ob_bgUpPoint is used up in 50
                // frames.
                if (ob_startPos.transform.position.y > ob_bgUpPoint.transform.position.y)
                {
                    ob_bg1.transform.position = new Vector3(ob_bg1.transform.position.x,
                        ob_bg1.transform.position.y - 0.02f, ob_bg1.transform.position.z);
                    ob_bg2.transform.position = new Vector3(ob_bg2.transform.position.x,
                        ob_bg2.transform.position.y - 0.02f, ob_bg2.transform.position.z);
                    ob_endPos.transform.position = new Vector3(ob_endPos.transform.position.x,
                        ob_endPos.transform.position.y - 0.02f, ob_endPos.transform.position.z);
                    ob_startPos.transform.position = new Vector3(ob_startPos.transform.position.x,
                        ob_startPos.transform.position.y - 0.02f, ob_startPos.transform.position.z);
                }
                
            }
            else
            {
                f_sounds();
                if (ob_startPos.transform.position.y < ob_bgDownPoint.transform.position.y)
                {
                    ob_bg1.transform.position = new Vector3(ob_bg1.transform.position.x,
                        ob_bg1.transform.position.y + 0.02f, ob_bg1.transform.position.z);
                    ob_bg2.transform.position = new Vector3(ob_bg2.transform.position.x,
                        ob_bg2.transform.position.y + 0.02f, ob_bg2.transform.position.z);
                    ob_endPos.transform.position = new Vector3(ob_endPos.transform.position.x,
                        ob_endPos.transform.position.y + 0.02f, ob_endPos.transform.position.z);
                    ob_startPos.transform.position = new Vector3(ob_startPos.transform.position.x,
                        ob_startPos.transform.position.y + 0.02f, ob_startPos.transform.position.z);
                }
               
            }
        }
    }

    public void f_findPlayer1()
    {
        player1.transform.parent = ob_folderPlayers.transform;
        player1.transform.position = ob_poinOutBldng.transform.position;
        player1.transform.localScale = ob_poinOutBldng.transform.localScale;
        // The current passenger is first sent back to the out-of-building point under
        // ob_folderPlayers, and only then is a new one drawn from the pool.
        player1 = l_playerForBldg[Random.Range(0, 9)];
    }

    public void f_findPlayer2()
    {
        player2.transform.parent = ob_folderPlayers.transform;
        player2.transform.position = ob_poinOutBldng.transform.position;
        player2.transform.localScale = ob_poinOutBldng.transform.localScale;
        player2 = l_playerForBldg[Random.Range(0, 9)];
    }

    public void f_findPlayer3()
    {
        player3.transform.parent = ob_folderPlayers.transform;
        player3.transform.position = ob_poinOutBldng.transform.position;
        player3.transform.localScale = ob_poinOutBldng.transform.localScale;
        player3 = l_playerForBldg[Random.Range(0, 9)];
    }

    public void f_findPlayers()
    {
        f_findPlayer1();
        f_findPlayer2();
        f_findPlayer3();
        // Calls itself again until the three picks differ from each other and from ob_palyerHead;
        // only then are they moved onto the plane seats.
        if (player1 != player2 && player1 != player3 && player2 != player3 &&
            player1 != ob_palyerHead && player2 != ob_palyerHead && player3 != ob_palyerHead)
        {
            f_PlayerInPlaine1();
            f_PlayerInPlaine2();
            f_PlayerInPlaine3();
        }
        else
        {
            f_findPlayers();
        }
    }

    public void f_PlayerInPlaine1()
    {
        player1.transform.parent = ob_folderBuilding.transform;
        player1.transform.position = ob_poinPlain1.transform.position;
        player1.transform.localScale = ob_poinPlain1.transform.localScale;
    }

    public void f_PlayerInPlaine2()
    {
        player2.transform.parent = ob_folderBuilding.transform;
        player2.transform.position = ob_poinPlain2.transform.position;
        player2.transform.localScale = ob_poinPlain2.transform.localScale;
    }

    public void f_PlayerInPlaine3()
    {
        player3.transform.parent = ob_folderBuilding.transform;
        player3.transform.position = ob_poinPlain3.transform.position;
        player3.transform.localScale = ob_poinPlain3.transform.localScale;
    }

    public void OnMouseEnter()
    {
    }

    /// <summary>
    /// Moves ob_bg1 to ob_endPos at one unit per second. It then puts ob_bg2 at ob_startPos, sets
    /// bg1's z to 1 and bg2's z to -1, and hands over to f_moovBg2, which does the mirror step, so
    /// the two coroutines alternate without end.
    /// </summary>
    IEnumerator f_moovBg1()
    {
        while (Vector3.Distance(ob_bg1.transform.position, ob_endPos.transform.position) > 0.01f)
        {
            ob_bg1.transform.position = Vector3.MoveTowards(ob_bg1.transform.position, ob_endPos.transform.position, Time.deltaTime);
            yield return null;
        }
        ob_bg2.transform.position = ob_startPos.transform.position;
        ob_bg1.transform.position = new Vector3(ob_bg1.transform.position.x, ob_bg1.transform.position.y, 1f);
        ob_bg2.transform.position = new Vector3(ob_bg2.transform.position.x, ob_bg2.transform.position.y, -1f);
        StartCoroutine("f_moovBg2");
    }

    IEnumerator f_moovBg2()
    {
        while (Vector3.Distance(ob_bg2.transform.position, ob_endPos.transform.position) > 0.01f)
        {
            ob_bg2.transform.position = Vector3.MoveTowards(ob_bg2.transform.position, ob_endPos.transform.position, Time.deltaTime);
            yield return null;
        }
        ob_bg1.transform.position = ob_startPos.transform.position;
        ob_bg1.transform.position = new Vector3(ob_bg1.transform.position.x, ob_bg1.transform.position.y, -1f);
        ob_bg2.transform.position = new Vector3(ob_bg2.transform.position.x, ob_bg2.transform.position.y, 1f);
        StartCoroutine("f_moovBg1");
    }

    public void f_sounds()
    {
        if (_pos.y > 0)
        {
            aud_fly.mute = true;
            aud_up.mute = false;
        }
        else
        {
            aud_fly.mute = true;
            aud_down.mute = false;
        }
        // Every call, including one per frame while the button is held, schedules f_stopSound 1.5
        // seconds later, which restores the engine sound and mutes the climb and descent sounds.
        Invoke("f_stopSound", 1.5f);
    }
   public void f_stopSound()
    {
        key1 = false;
        aud_fly.mute = false;
        aud_down.mute = true;
        aud_up.mute = true;
    }

    public void f_soundFly()
    {

    }

    public void f_prefab()
    {
        f_findPlayers();
        aud_fly.Play();
        aud_up.Play();
        aud_down.Play();
        aud_fly.mute = false;
        aud_up.mute = true;
        aud_down.mute = true;
        ob_bg1.transform.position = ob_tempPos1.transform.position;
        // bg2 starts at bg1's x and y with z set to 1 before the scroll coroutine begins.
        ob_bg2.transform.position = new Vector3(ob_bg1.transform.position.x, ob_bg1.transform.position.y, 1f);
        StartCoroutine("f_moovBg1");
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        // The parent setter keeps world position, so the head stays on the placeholder after
        // moving into ob_playerHeadFolder.
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        mc_scr.b_startPrefab = false;
    }
}
