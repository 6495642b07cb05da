/*
 * Turns the RotatingGravity component on when the step starts.
 */
using Base;

namespace UI.Tutorial.game_specifics.Work
{
    public class ActivateVacuumer : WorkStep
    {
		public override void WorkStepIn()
		{
			RotatingGravity.Instance.enabled = true;
		}
    }
}
