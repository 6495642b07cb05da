/*
 * A yes/no question box. The caller sets the question, adds to OnConfirm and shows the box. The
 * Yes button calls Confirm, which runs the handlers and closes; No and Escape call Refuse, which
 * closes without running them. Closing drops the handlers, so each question runs only its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI.MainMenu
{
	public class ConfirmBox : MonoBehaviour
	{
		public Text Question;

		public event Action OnConfirm;

		public string PromptYesNo
		{
			get { return Question.text; }
			set { Question.text = value; }
		}

		public void Confirm()
		{
			var handlers = OnConfirm;
			Close();
			if (handlers != null)
			{
				handlers();
			}
		}

		public void Refuse()
		{
			Close();
		}

		private void Close()
		{
			OnConfirm = null;
			gameObject.SetActive(false);
		}
	}
}
