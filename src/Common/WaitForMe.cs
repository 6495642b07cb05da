/*
 * Marks a boot object that GameLoader must wait for. It reports ready once, on its first Update:
 * that runs after every Start of its first frame, so GameLoader has subscribed by then.
 */
using System;
using UnityEngine;

namespace Common
{
    public class WaitForMe : MonoBehaviour
    {
        public event Action IAmReady;

        private bool _reported;

        private void Update()
        {
            if (_reported)
                return;

            _reported = true;
            if (IAmReady != null)
                IAmReady();
        }
    }
}
