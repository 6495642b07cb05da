/*
 * Base for a feature applied once at start, and only when the subclass's condition holds.
 */
using UnityEngine;

namespace Common
{
    public abstract class SpecificFeature : MonoBehaviour
    {
        protected abstract bool CheckCondition();

        protected abstract void SpecificAction();

        protected virtual void Start()
        {
            if (CheckCondition())
            {
                SpecificAction();
            }
        }
    }
}
