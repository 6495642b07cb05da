/*
 * A condition a tutorial step needs before it can start. TutorialStep asks every one on its
 * GameObject and only steps in when all of them answer true.
 */
using UnityEngine;

namespace UI.Tutorial
{
    public abstract class SineQuaNon : MonoBehaviour
    {
        public abstract bool Query();
    }
}
