/*
 * Sets or clears the endGame flag of the linked window-cleaner script, which decides whether an
 * exit request may end the scene.
 */
using UnityEngine;

public class c_wcCloud : MonoBehaviour
{
    public c_windowcleaner mc_wcScr;
    void Start()
    {

    }

    void Update()
    {

    }
    public void f_endGameYes()
    {
        mc_wcScr.endGame = true;
    }
    public void f_endGameNo() //костиль
    {
        mc_wcScr.endGame = false;
    }
}
