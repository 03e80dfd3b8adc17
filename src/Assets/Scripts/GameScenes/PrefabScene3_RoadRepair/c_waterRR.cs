/*
 * Lets another component end the road-repair scene by setting endGame on the linked c_repairRoad.
 */
using UnityEngine;

public class c_waterRR : MonoBehaviour
{
    public c_repairRoad mc_repairRoad;
    void Start()
    {

    }

    void Update()
    {

    }

    public void f_endGameYes()
    {
        mc_repairRoad.endGame = true;
    }

}
