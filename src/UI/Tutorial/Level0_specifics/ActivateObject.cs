/*
 * Activates Target when the step starts. Nothing here deactivates it again.
 */
using UI.Tutorial.game_specifics.Work;
using UnityEngine;

namespace UI.Tutorial.Level0_specifics {
    public class ActivateObject : WorkStep
    {
        public GameObject Target;

        public override void WorkStepIn()
        {
            Target.SetActive(true);
        }
    }
}
