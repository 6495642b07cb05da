/*
 * Sends StepOutVerified on every frame the ship is connected, so the receiver must cope with
 * repeats.
 */
using Player;
using UI.Tutorial.game_specifics.Wait;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForConnectToBase : MonoBehaviour {

        void Update()
        {
            if(SpaceShip.Instance.IsConnected)
                SendMessage("StepOutVerified");
        }
    }
}
