/*
 * Upgrades saved progression data to the story's current format. CheckAndUpdate registers the step
 * functions, then ExecuteUpdates runs each registered step between the saved version and the story
 * version and writes the final version back. Progression saved without a "version" key counts as
 * version 1.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using Player;
using UnityEngine;

namespace Init.Story
{
    public class ProgressionVersion
    {
        public const string VersionKey = "version";

        private Dictionary<int, System.Action<JSONObject>> _updateFunctions;

        private readonly JSONObject _story;
        public ProgressionVersion(JSONObject story)
		{
			_story = story;
		}

        public void CheckAndUpdate(JSONObject progression, int storyVersion)
        {
            CreateUpdateFunctionDictionnary();
            ExecuteUpdates(progression, storyVersion);
        }

        private void CreateUpdateFunctionDictionnary()
        {
            _updateFunctions = new Dictionary<int, System.Action<JSONObject>>
            {
                { 2, UpdateToStoryVersion2 }
            };
        }

        private void ExecuteUpdates(JSONObject progression, int storyVersion)
        {
            var progressionVersion = Version(progression);
            // Every version number above the saved one runs its step if one is registered. For
            // example, saved version 1 and story version 3 run step 2, find no step 3, and store
            // 3. A saved version at or above the story version runs nothing and keeps its value.
            while (progressionVersion < storyVersion)
            {
                ++progressionVersion;
                if (_updateFunctions.ContainsKey(progressionVersion))
                {
                    _updateFunctions[progressionVersion](progression);
                }
            }

            SetVersion(progression, progressionVersion);
        }

        private void UpdateToStoryVersion2(JSONObject progression)
        {
            // Existing saves that have no gem count start with 10 gems.
            if (!progression.ContainsKey(Story.GemsKey))
            {
                progression.Add(Story.GemsKey, 10);
            }
            
            var upgrades = new Upgrades(_story, progression);
            
            var metalStorageValues = upgrades.Values(Upgrade.MetalStorage);
            var index = metalStorageValues.Length - 1;
            // This picks the lowest metal storage level whose capacity still holds the current
            // metal. For example, with values [100, 200, 500] and 150 metal, the index starts at
            // 2. Since 150 ≤ 200 it drops to 1, and since 150 > 100 it stops there.
            while (index > 0 && StoryHelper.MetalAvailable(progression) <= metalStorageValues[index - 1])
            {
                --index;
            }
            progression.Add(upgrades.Id(Upgrade.MetalStorage), index);

            foreach (var upgrade in Upgrades.AllUpgrades)
            {
                var currentLvl = upgrades.CurrentLevel(upgrade);
                var lastValueIndex = upgrades.MaxLevel(upgrade) - 1;
                // Old levels are scaled by 2.5, rounded down and capped at the last index. For
                // example, level 2 becomes 5, and with 4 values it is capped at 3.
                var newValueIndex = Mathf.Min((int) (currentLvl * 2.5f), lastValueIndex);

                var possibleUpgrade = StoryHelper.FindUpgrade(_story, upgrade);
                // Upgrades with no progress entry are skipped.
                if (StoryHelper.ProgressForItem(progression, possibleUpgrade) != null)
                {
                    StoryHelper.ProgressForItem(progression, possibleUpgrade).Number = newValueIndex;
                }
            }
        }

        public int Version(JSONObject progression)
        {
            if (progression.ContainsKey(VersionKey))
            {
                return (int) progression[VersionKey].Number;
            }

            return 1;
        }

        public void SetVersion(JSONObject progression, int value)
        {
            if (progression.ContainsKey(VersionKey))
            {
                progression[VersionKey] = value;
            }
            else
            {
                progression.Add(VersionKey, value);
            }
        }
    }
}
