/*
 * Exposes one method that sets endGame on the linked c_astronavt to true.
 */
using UnityEngine;

public class c_lava : MonoBehaviour
{
    public c_astronavt mc_astr;
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void f_endGameYes()
    {
        print(1234);
        mc_astr.endGame = true;
    }
}
