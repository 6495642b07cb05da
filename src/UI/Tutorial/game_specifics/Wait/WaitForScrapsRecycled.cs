/*
 * Reports the step out each time the recycler reloads ammo. The handler is added in the first
 * physics step, and _subscribed keeps it to one handler.
 */
using Player.Recycler;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForScrapsRecycled : MonoBehaviour
    {
        bool _subscribed;

        void FixedUpdate()
        {
            if (_subscribed)
            {
                return;
            }

            _subscribed = true;
            Recycler.Instance.OnAmmoReloaded += () =>
            {
                SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
            };
        }
    }
}
