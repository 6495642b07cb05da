/*
 * Runs the story logic for a level in progress and exposes itself through the static Instance. In
 * Start it loads the story, applies the saved upgrades, equips the ship with the selected big gun
 * and special ability, and turns off narration. When a level ends, it records the best medal
 * earned and adds the recycled metal and gems to the totals. Both of these paths save.
 */
using Boomlagoon.JSON;
using Common;
using Enemies;
using Player;
using Player.BigGuns;
using Player.SpecialAbilities;
using UI;
using UI.MainMenu;
using UnityEngine;

namespace Init.Story
{
    public class InGameStory : Story
    {
        public static InGameStory Instance { get; private set; }

        protected void Awake()
        {
            base.Awake();
            Instance = this;
        }

        private void Start()
        {
            base.Start();
            // PreparePlayer builds Upgrades from _story and Progression, so it runs after
            // ReadStoryFile.
            ReadStoryFile();
            PreparePlayer();
            DisableNarration();
        }

        private void PreparePlayer()
        {
            var gunFactory = new Upgrades(_story, Progression);
            gunFactory.LoadUpgrades();

            Player.SpaceShip.Instance.EquipWeapons(ABigGun.SelectedBigGun, ASpecialAbility.SelectedSpecialAbility);
        }

        public void CurrentLevelCompleted()
        {
            // LevelSelector.SelectedLevel must match a level in the story; otherwise
            // FindCurrentLevel returns null and the lookup below throws.
            var medal = MedalForLevel();
            var currentLevel = FindCurrentLevel();
            var currentProgress = Progression[currentLevel["id"].Str];
            
            // A level with no progress entry yet gets the new medal directly.
            if (currentProgress == null)
            {
                Progression.Add(currentLevel["id"].Str, medal.ToString());
            }
            else
            {
                var actualMedal = LevelSelector.Parse(currentProgress.Str);
                // Only a better medal, by the enum's order, replaces the stored one, so replaying
                // a level for a worse result keeps the old medal.
                if (medal > actualMedal)
                {
                    currentProgress.Str = medal.ToString();
                }
            }
            Save();
        }

        public static int MetalForMedal(LevelSelector.Completion medal)
        {
            switch (medal)
            {
                // Gives 0, 5, 10 or 20 for incomplete, bronze, silver or gold. Any other value
                // also gives 0.
                case LevelSelector.Completion.INCOMPLETE:
                    return 0;
                case LevelSelector.Completion.BRONZE:
                    return 5;
                case LevelSelector.Completion.SILVER:
                    return 10;
                case LevelSelector.Completion.GOLD:
                    return 20;
            }
            
            return 0;
        }

        public void GameEnded()
        {
            // The recycler's counts for this game are added to the stored totals before saving.
            var metalCollected = Player.Recycler.Recycler.MetalRecycled;
            MetalAvailable += metalCollected;
            var gemsCollected = Player.Recycler.Recycler.GemsRecycled;
            GemsAvailable += gemsCollected;
            
            Save();
        }

        public bool IsBossLevel(string levelfile)
        {
            var levels = StoryHelper.Levels(_story);
            foreach (JSONValue level in levels)
            {
                if (level.Obj["levelfile"].Str != levelfile)
                {
                    continue;
                }

                // Only the first level with a matching levelfile is checked. A missing "boss" key,
                // or no matching level at all, gives false.
                return level.Obj.ContainsKey("boss") && level.Obj["boss"].Boolean;
            }

            return false;
        }

        private JSONObject FindCurrentLevel()
        {
            var currentLevel = LevelSelector.SelectedLevel;
            var availableLevels = StoryHelper.Levels(_story);
            foreach (JSONValue level in availableLevels)
            {
                if (level.Obj["levelfile"].Str == currentLevel)
                {
                    return level.Obj;
                }
            }
            return null;
        }
    }
}
