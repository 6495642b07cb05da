/*
 * Switches a Selectable's transition to colour tint. Its condition holds only when GameMode.Target
 * equals IfTargetIs, and objects without a Selectable are left alone.
 */
using UnityEngine.UI;

namespace UI
{
    using Common;
	using Init;

	public class TintTransitionFeature : SpecificFeature {
		public GameMode.TargetGroups IfTargetIs;

		protected override bool CheckCondition()
		{
			return GameMode.Target == IfTargetIs;
		}

		protected override void SpecificAction()
		{
			Selectable sel = GetComponent<Selectable>();
			if (sel != null)
			{
				sel.transition = Selectable.Transition.ColorTint;
			}
		}
	}
}
