/*
 * Sends StepInVerified whenever the recycler's ammo type changes. The new type and colour are
 * ignored.
 */
using Player.Recycler;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForTruckCatch : MonoBehaviour
    {
        void Start()
        {
            Recycler.Instance.OnAmmoTypeChanged += (type, color) => {
                SendMessage("StepInVerified");
            };
        }
    }
}
