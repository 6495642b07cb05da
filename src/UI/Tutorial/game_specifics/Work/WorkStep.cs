/*
 * Base for tutorial work steps, with empty WorkStepIn and WorkStepOut hooks so a subclass
 * overrides only the one it needs.
 */
using UnityEngine;

namespace UI.Tutorial.game_specifics.Work
{
    public abstract class WorkStep : MonoBehaviour
    {
        public virtual void WorkStepIn() {
        }

        public virtual void WorkStepOut() {
        }
    }
}
