/*
 * Sends StepInVerified to this GameObject each time the recycler runs out of ammo while no garbage
 * is left in play.
 */
using Player.Recycler;
using Scraps;
using UnityEngine;

namespace UI.Tutorial.game_specifics
{
    public class EmptyAmmoOneTime : MonoBehaviour
    {
        void Start()
        {
            Recycler.Instance.OnAmmoEmpty += () =>
            {
                if (AGarbage.AllGarbages.Count == 0)
                {                    
                    SendMessage("StepInVerified");
                }
            };
        }
    }
}
