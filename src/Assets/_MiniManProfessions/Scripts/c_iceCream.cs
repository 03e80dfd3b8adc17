/*
 * Drives the ice-cream room: a click on the object tagged iceCream starts a purchase animation, a
 * click on the object named GameObject plays the umbrella animation, and the room goes back to
 * idle whenever c_main raises b_startPrefab. key1 blocks repeat purchases until f_prefab or the
 * linked c_iceDady clears it. Starting a purchase clears endGame on that c_iceDady, so its exit
 * waits until f_endGame sets it again.
 */
using System.Collections;
using UnityEngine;

public class c_iceCream : MonoBehaviour
{
    public GameObject ob_sellerIceCream, ob_umbrella, ob_dadayPig, ob_palyerHead;
    public c_main mc_scr;
    public GameObject ob_playerHeadFolder;
    public c_iceDady dadyScr;
    public bool key1;

    private void Start()
	{
	}

    private void Update()
    {
        if (mc_scr.b_startPrefab)
        {
            f_prefab();
        }
    }

    public void f_endGame()
    {
        dadyScr.endGame = true;
    }

    public void OnMouseDown()
    {
        // The two tests are independent, so one click can pass both if the object has the tag and
        // that name.
        if (this.gameObject.tag == "iceCream" & key1 == false)
        {
            dadyScr.endGame = false;
            StartCoroutine("f_player");
            key1 = true;
        }

        if (this.gameObject.name == "GameObject")
        {
            ob_umbrella.GetComponent<Animator>().Play("zont");
        }
    }

    public IEnumerator f_player()
    {
        ob_sellerIceCream.GetComponent<Animator>().Play("ice cream");
        yield return new WaitForSeconds(1f);
        ob_dadayPig.GetComponent<Animator>().Play("p-ice cream");
    }

    public void f_prefab()
    {
        print("PREF");
        key1 = false;
        dadyScr.f_dadyPrefab();
        ob_dadayPig.GetComponent<Animator>().SetBool("dadyStop", false);
        ob_sellerIceCream.GetComponent<Animator>().SetBool("PlayerOff", false);
        // World position is copied before reparenting, and the parent setter keeps world position,
        // so the head stays on the placeholder inside ob_playerHeadFolder.
        mc_scr.ob_PlayerHead.transform.position = ob_palyerHead.transform.position;
        mc_scr.ob_PlayerHead.transform.localScale = ob_palyerHead.transform.localScale;
        mc_scr.ob_PlayerHead.transform.localRotation = ob_palyerHead.transform.localRotation;
        mc_scr.ob_PlayerHead.transform.parent = ob_playerHeadFolder.transform;
        ob_sellerIceCream.GetComponent<Animator>().Play("idle");
        ob_umbrella.GetComponent<Animator>().Play("stop");
        ob_dadayPig.GetComponent<Animator>().Play("p-idle");
        mc_scr.b_startPrefab = false;
    }
}
