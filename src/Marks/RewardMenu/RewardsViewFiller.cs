/*
 * Builds the reward grid from MarkDataList once story data is loaded, with one Reward view per
 * mark, explicit navigation between the views, and a hidden description panel. When the panel
 * reports a collect, the mark's metal and gems are added to the menu story. The mark's Id is set
 * to 1 in Progression and saved. The panel is then refreshed, and RewardsCollected is raised with
 * the collected and total counts.
 */
using System;
using System.Linq;
using Boomlagoon.JSON;
using Init.Story;
using Marks;
using UI.MainMenu;
using UnityEngine;
using UnityEngine.UI;

namespace Marks.RewardMenu
{
	public class RewardsViewFiller : MonoBehaviour
	{
		public MarkData[] MarkDataList;
		public Reward RewardViewPrefab;

		public Selectable TopNavigationItem;
		public RewardDescriptionPanel DescriptionPanel;

		public static event Action<int, int> RewardsCollected = (rewarded, total) => { };

		void Start()
		{
			// If the story is already loaded, the grid is built now; otherwise it waits for
			// StoryLoaded, and Initialize unsubscribes itself afterwards.
			if (Init.Story.Story.Instance.IsStoryLoaded)
				Initialize();
			else
				Init.Story.Story.StoryLoaded += Initialize;
		}

		void Initialize()
		{
			int i = 0;
			// The grid's column constraint tells SetNavigation which items sit in the top row.
			int nbColumns = GetComponent<GridLayoutGroup>().constraintCount;

			Selectable previousElement = null;
			foreach (MarkData markData in MarkDataList)
			{
				var reward = Instantiate(RewardViewPrefab);
				reward.transform.SetParent(transform);
				reward.Initialize(markData, DescriptionPanel);

				// SetParent keeps the world transform by default, so scale and local position are
				// reset for the layout group.
				reward.transform.localScale = Vector3.one;
				reward.transform.localPosition = Vector3.zero;

				Button rewardButton = reward.gameObject.GetComponent<Button>();
				SetNavigation(previousElement, rewardButton, i, nbColumns);

				previousElement = rewardButton;
				++i;
			}

			DescriptionPanel.gameObject.SetActive(false);
			DescriptionPanel.RewardCollected +=OnRewardCollected;
			GetComponent<Common.GridLayoutExpender>().Refresh();
			Init.Story.Story.StoryLoaded -= Initialize;
		}

		void OnRewardCollected(MarkData markData)
		{
			InMenuStory.Instance.MetalAvailable += markData.MetalRewardValue;
			InMenuStory.Instance.GemsAvailable += markData.GemRewardValue;
			// A collected mark has its entry overwritten; otherwise a new entry is added. Either
			// way the entry becomes 1 and the story is saved.
			if (Reward.IsCollected(markData))
			{
				InMenuStory.Instance.Progression[markData.Id] = new JSONValue(1);
				InMenuStory.Instance.Save();
			}
			else
			{
				InMenuStory.Instance.Progression.Add(markData.Id, new JSONValue(1));
				InMenuStory.Instance.Save();
			}
			DescriptionPanel.Refresh(markData);
			// Counts collected marks after the update. For example, 3 of 12 collected raises (3,
			// 12).
			RewardsViewFiller.RewardsCollected(MarkDataList.Count(Reward.IsCollected), MarkDataList.Length);
		}

		void OnDestroy()
		{
			// Removes both handlers so neither fires on a destroyed object.
			DescriptionPanel.RewardCollected -= OnRewardCollected;
			Init.Story.Story.StoryLoaded -= Initialize;
		}

		/// <summary>
		/// Links items in list order: each item's left goes to the previous item, and the previous
		/// item's right goes to it. Items with an index below nbColumns go up to TopNavigationItem.
		/// The first item also becomes the top item's down target. With 4 columns, items 0 to 3 go
		/// up, and item 0 receives down.
		/// </summary>
		void SetNavigation(Selectable previousItem, Selectable item, int index, int nbColumns)
		{
			var navigation = item.navigation;
			navigation.mode = Navigation.Mode.Explicit;

			if (index < nbColumns)
			{
				navigation.selectOnUp = TopNavigationItem;
				if (index == 0)
				{
					var topItemNavigation = TopNavigationItem.navigation;
					topItemNavigation.selectOnDown = item;
					// Navigation is a struct, so the edited copy must be assigned back to take
					// effect.
					TopNavigationItem.navigation = topItemNavigation;
				}
			}

			// The first item has no left neighbour, so only its own navigation is stored.
			if (previousItem == null)
			{
				item.navigation = navigation;
				return;
			}

			var previousItemNavigation = previousItem.navigation;
			previousItemNavigation.selectOnRight = item;
			navigation.selectOnLeft = previousItem;
			previousItem.navigation = previousItemNavigation;
			item.navigation = navigation;
		}
	}
}
