/*
 * Turns the RotatingGravity component off when the step starts.
 */
using Base;

namespace UI.Tutorial.game_specifics.Work
{
    public class DeactivateVacuumer : WorkStep
    {
        public override void WorkStepIn()
        {
            RotatingGravity.Instance.enabled = false;
        }
    }
}
