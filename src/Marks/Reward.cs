/*
 * A cell of the rewards grid: shows a mark and opens the description panel when clicked. The
 * statics tell a mark's reward state: ready once the mark was obtained in some game and not yet
 * collected, collected once the progression holds its id.
 */
using Init.Story;
using Marks.RewardMenu;
using UnityEngine;
using UnityEngine.UI;

namespace Marks
{
	public class Reward : MonoBehaviour
	{
		public Image Icon;
		public Image LevelIcon;
		public Text State;

		public Sprite MetalSprite;
		public Sprite GemSprite;

		private static Sprite _metalIcon;
		private static Sprite _gemIcon;

		private MarkData _markData;

		private void Awake()
		{
			_metalIcon = this.MetalSprite;
			_gemIcon = this.GemSprite;
		}

		private void OnDestroy()
		{
			RewardsViewFiller.RewardsCollected -= OnRewardsCollected;
		}

		public void Initialize(MarkData markData, RewardDescriptionPanel panel)
		{
			this._markData = markData;

			GetComponent<Button>().onClick.AddListener(() =>
			{
				panel.gameObject.SetActive(true);
				panel.Refresh(markData);
			});
			RewardsViewFiller.RewardsCollected += OnRewardsCollected;

			Refresh();
		}

		private void OnRewardsCollected(int rewarded, int total)
		{
			Refresh();
		}

		private void Refresh()
		{
			if (this.Icon != null)
				this.Icon.sprite = this._markData.Icon;
			if (this.LevelIcon != null)
			{
				this.LevelIcon.sprite = this._markData.LevelIcon;
				this.LevelIcon.enabled = this._markData.LevelIcon != null;
			}
			if (this.State != null)
			{
				this.State.text = RewardText(this._markData);
				this.State.color = RewardColor(this._markData);
			}
		}

		/// <summary>
		/// The reward is gems when the mark gives any, metal otherwise.
		/// </summary>
		private static bool GivesGems(MarkData markData)
		{
			return markData.GemRewardValue > 0;
		}

		public static string AmountText(MarkData markData)
		{
			return string.Format("+{0}", GivesGems(markData) ? markData.GemRewardValue : markData.MetalRewardValue);
		}

		public static string RewardText(MarkData markData)
		{
			if (IsCollected(markData))
				return "COLLECTED";
			return Ready(markData) ? "COLLECT" : "LOCKED";
		}

		public static Color RewardColor(MarkData markData)
		{
			if (IsCollected(markData))
				return Color.gray;
			return Ready(markData) ? Color.green : Color.white;
		}

		public static Sprite RewardIcon(MarkData markData)
		{
			return GivesGems(markData) ? _gemIcon : _metalIcon;
		}

		public static bool Ready(MarkData markData)
		{
			return !IsCollected(markData) && Stats.Instance.GetMarksCount(markData.Id, false) > 0;
		}

		public static bool IsCollected(MarkData markData)
		{
			return InMenuStory.Instance.Progression.ContainsKey(markData.Id);
		}
	}
}
