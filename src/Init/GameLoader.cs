/*
 * Waits until every WaitForMe in the scene has raised IAmReady. It then opens "chapter0" if the
 * "TUTO_FIRST_TIME" key was never set, or the menu otherwise.
 */
using Common;
using UnityEngine;
using UI;

namespace Init 
{
    public class GameLoader : MonoBehaviour
	{
        private void Start ()
		{
		    var waitingForMe = FindObjectsOfType<WaitForMe>();
		    var waiting = waitingForMe.Length;
		    foreach (var building in waitingForMe)
		    {
		        // Every handler shares the captured waiting counter. The counter drops once per
		        // event raised, not once per object. If the scene has no WaitForMe, no handler
		        // exists and nothing gets loaded.
		        building.IAmReady += () =>
		        {
		            waiting--;
		            if (waiting > 0)
		                return;

		            if (!PlayerPrefs.HasKey("TUTO_FIRST_TIME"))
		                Navigation.Instance.LoadLevel("chapter0");
		            else
		                Navigation.Instance.LoadMenu();
		        };
		    }
		}
	}
}
