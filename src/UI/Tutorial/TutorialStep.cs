/*
 * One step of the tutorial chain. The Wait components on its GameObject send StepInVerified and
 * StepOutVerified. Stepping in needs the object active and every SineQuaNon on it met; it runs
 * WorkStepIn of the WorkSteps there and shows TextToSay in Dialog. Stepping out runs WorkStepOut,
 * hides this step and activates NextStep. Each happens once, so repeated messages are ignored.
 */
using UI.Tutorial.game_specifics.Work;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Tutorial
{
    public class TutorialStep : MonoBehaviour
    {
        public string TextToSay;
        public TutorialStep NextStep;
        public Text Dialog;

        private bool _in;
        private bool _out;

        void StepInVerified()
        {
            if (_in || !gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (var condition in GetComponents<SineQuaNon>())
            {
                if (!condition.Query())
                {
                    return;
                }
            }

            _in = true;
            foreach (var work in GetComponents<WorkStep>())
            {
                work.WorkStepIn();
            }

            if (Dialog != null)
            {
                Dialog.text = TextToSay;
            }
        }

        void StepOutVerified()
        {
            if (!_in || _out)
            {
                return;
            }

            _out = true;
            foreach (var work in GetComponents<WorkStep>())
            {
                work.WorkStepOut();
            }

            gameObject.SetActive(false);
            if (NextStep != null)
            {
                NextStep.gameObject.SetActive(true);
            }
        }
    }
}
