/*
 * Adds HowMuch metal to the story when the step starts and saves at once so the grant persists. A
 * negative amount subtracts.
 */
using Init.Story;
using UI.Tutorial.game_specifics.Work;
using UnityEngine;

namespace UI.Tutorial.Level0_specifics
{
    public class GiveMetal : WorkStep
    {
        public int HowMuch;

        public override void WorkStepIn()
        {
            Story.Instance.MetalAvailable += HowMuch;
            Story.Instance.Save();
        }
    }
}
