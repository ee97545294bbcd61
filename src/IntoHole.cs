/*
 * When a Player-tagged collider enters this trigger, sets GameInfo.isSpeedup, sends SpeedUp to the
 * spawned clone of the current motor model, and raises CameraScript.gameLevel by one.
 */
using UnityEngine;

public class IntoHole : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.collider.tag == "Player")
        {
            GameInfo.isSpeedup = true;
            // Only models 0 to 4 are matched; for any other value no message is sent, but the flag
            // and the level still change.
            if (Common.currentMotor == 0)
            {
                GameObject.Find("moto000_full(Clone)").SendMessage("SpeedUp");
            }
            else if (Common.currentMotor == 1)
            {
                GameObject.Find("moto001_full(Clone)").SendMessage("SpeedUp");

            }
            else if (Common.currentMotor == 2)
            {
                GameObject.Find("moto002_full(Clone)").SendMessage("SpeedUp");

            }
            else if (Common.currentMotor == 3)
            {
                GameObject.Find("moto003_full(Clone)").SendMessage("SpeedUp");

            }
            else if (Common.currentMotor == 4)
            {
                GameObject.Find("moto004_full(Clone)").SendMessage("SpeedUp");
            }
            CameraScript.gameLevel++;
        }
    }
}
