/*
 * At start, shows the base, resets the ship's reload zone and attaches an Animator running
 * BaseAnimator. This reverses what RecyclingOneTime turns off.
 */
using Player;
using UnityEngine;

namespace UI.Tutorial.game_specifics
{
    public class AnimateBase : MonoBehaviour
    {
        public RuntimeAnimatorController BaseAnimator;
        public GameObject Base;

        void Start()
        {
            Base.SetActive(true);
            SpaceShip.Instance.ResetReloadZone();

            var anim = Base.AddComponent<Animator>();
            anim.runtimeAnimatorController = BaseAnimator;
        }
    }
}
