/*
 * At start, hides the base and removes the ship's reload zone.
 */
using Player;
using Player.Recycler;
using UnityEngine;

namespace UI.Tutorial.game_specifics
{
    public class RecyclingOneTime : MonoBehaviour
    {
        public GameObject Base;

        void Start()
        {
            Base.SetActive(false);
            SpaceShip.Instance.NoReloadZone();
        }
    }
}
