/*
 * Keeps the library room's leave rule and the librarian's sprites. The librarian's animation
 * events switch the book, stamp and stamped-book renderers on and off and set endGame. Update
 * turns Escape or c_main.b_menu into a leave request, and once endGame is true it passes that on
 * as c_main.b_endOfscene.
 */
using UnityEngine;

public class C_Book : MonoBehaviour
{
    public c_main mc_scr;
    public SpriteRenderer msr_book, msr_stamp, msr_bookStamp;
    public bool endGame = true;
    public bool key1;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || mc_scr.b_menu) // leave the room
        {
            key1 = true;
        }
        // A request made while endGame is false waits in key1 until f_endGame sets it.
        if (endGame & key1)
        {
            key1 = false;
            mc_scr.b_endOfscene = true;
        }
    }

    // the librarian's animation events
    public void f_endGame()
    {
        endGame = true;
    }
    public void f_BookSwitchOn()
    {
        msr_book.enabled = true;
    }
    public void f_BookSwitchOff()
    {
        msr_book.enabled = false;
    }
    public void f_StampSwitchOn()
    {
        msr_stamp.enabled = true;
    }
    public void f_StampSwitchOff()
    {
        msr_stamp.enabled = false;
    }
    public void f_BookStampSwitchOn()
    {
        msr_bookStamp.enabled = true;
    }
    public void f_BookStampSwitchOff()
    {
        msr_bookStamp.enabled = false;
    }
}
