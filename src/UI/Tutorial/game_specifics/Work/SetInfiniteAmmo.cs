/*
 * Gives the recycler infinite ammo as soon as this component starts.
 */
using Player.Recycler;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Work
{
    public class SetInfiniteAmmo : MonoBehaviour
    {
        void Start()
        {
            Recycler.Instance.SetInfiniteAmmo();
        }
    }
}
