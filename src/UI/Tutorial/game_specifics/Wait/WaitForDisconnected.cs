/*
 * While the ship is disconnected, sends StepInVerified, StepOutVerified or both every frame, as
 * the two flags pick. With both flags off it does nothing.
 */
using Player;
using UI.Tutorial.game_specifics.Wait;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForDisconnected : MonoBehaviour
    {
        public bool SendStepIn;
        public bool SendStepOut;

        void Update()
        {
            if (!SpaceShip.Instance.IsConnected)
            {
                if (SendStepIn)
                {
                    SendMessage("StepInVerified");
                }

                if (SendStepOut)
                {
                    SendMessage("StepOutVerified");
                }
            }
        }
    }
}
