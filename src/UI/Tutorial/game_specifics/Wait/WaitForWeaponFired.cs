/*
 * Waits until the chosen weapon has fewer rounds than its maximum, meaning it has been used, then
 * reports the step out two seconds later.
 */
using System.Collections;
using Player;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForWeaponFired : MonoBehaviour
    {
        public enum WaitType
        {
            None,
            BigGun,
            SpecAb
        }

        public WaitType WaitFor;

        void Update()
        {
            // Reads CurrentBigGun, or CurrentSpecialAbility below, without a null check, so the
            // ship must have one while this waits for it.
            if(WaitFor == WaitType.BigGun && SpaceShip.Instance.CurrentBigGun.Rounds < SpaceShip.Instance.CurrentBigGun.MaxRounds)
            {
                NextStep();
                // Resetting to None makes the delayed report start only once.
                WaitFor = WaitType.None;
            }

            if(WaitFor == WaitType.SpecAb && SpaceShip.Instance.CurrentSpecialAbility.Rounds < SpaceShip.Instance.CurrentSpecialAbility.MaxRounds)
            {
                NextStep();
                WaitFor = WaitType.None;
            }
        }

        void NextStep()
        {
            StartCoroutine(DoNextStep());
        }

        IEnumerator DoNextStep()
        {
            yield return new WaitForSeconds(2);
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);

        }
    }
}
