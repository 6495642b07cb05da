/*
 * Shows one mark's details and reward state, filled in by Refresh. A collect click is forwarded
 * through RewardCollected with the mark last shown. Disabling the panel raises PanelClosed. Both
 * events start with empty handlers, so raising them needs no null check.
 */
using System;
using Marks;
using Marks.RewardMenu;
using UnityEngine;
using UnityEngine.UI;

namespace Marks.RewardMenu
{
	public class RewardDescriptionPanel : MonoBehaviour
	{
		public event Action<MarkData> RewardCollected = _ => { };
		public event Action PanelClosed = () => { };

		public Image Icon;
		public Image LevelIcon;
		public Text Name;
		public Text Description;

		public Text Amount;
		public Text RewardText;
		public Image RewardImage;
		public Animator RewardAnimator;
		public Button RewardButton;

		/// <summary>
		/// Set by Refresh and sent by OnUiClickedCollected, so Refresh must run before the collect
		/// button is clicked.
		/// </summary>
		private MarkData _markData;

		public void Refresh(MarkData markData)
		{
			_markData = markData;

			Icon.sprite = markData.Icon;
			LevelIcon.sprite = markData.LevelIcon;
			// Hides the level icon when the mark has none, rather than showing an empty image.
			LevelIcon.enabled = markData.LevelIcon != null;
			Name.text = markData.Name.ToUpper();
			Description.text = markData.LongDescription;

			Amount.text = Reward.AmountText(markData);
			RewardText.text = Reward.RewardText(markData);
			RewardText.color = Reward.RewardColor(markData);

			RewardImage.sprite = Reward.RewardIcon(markData);

			// One Ready flag drives both the animator's "Ready" state and whether the collect
			// button can be clicked.
			bool ready = Reward.Ready(markData);
			RewardAnimator.SetBool("Ready", ready);
			RewardButton.interactable = ready;
		}

		public void OnUiClickedCollected()
		{
			RewardCollected(_markData);
		}

		private void OnDisable()
		{
			PanelClosed();
		}
	}
}
