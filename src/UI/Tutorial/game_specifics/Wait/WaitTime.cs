/*
 * Reports the step in TimeToWait seconds after Start and the step out TimeToWait seconds after
 * WorkStepIn, each only if its flag is set.
 */
using UI.Tutorial.game_specifics.Work;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitTime : WorkStep
    {
        public float TimeToWait;
        public bool SendStepInVerified, SendStepOutVerified;

        void Start() {
            if(SendStepInVerified) {
                // Invoke finds the method by name, so renaming SendStepIn or SendStepOut stops it
                // working without a compile error.
                Invoke("SendStepIn", TimeToWait);
            }
        }

        public override void WorkStepIn()
        {
            if(SendStepOutVerified) {
                Invoke("SendStepOut", TimeToWait);
            }
        }

        void SendStepIn()
        {
            SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
        }

        void SendStepOut()
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        }
    }
}
