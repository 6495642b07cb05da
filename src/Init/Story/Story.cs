/*
 * Base of the menu and in-game stories. ReadStoryFile loads the story data (Resources "story") and
 * the saved progression (PlayerPrefs "Progression", brought up to the story version), then raises
 * StoryLoaded. The balances (metal, gems, premium recycler) and the narrations seen live in the
 * progression and reach PlayerPrefs through Save.
 */
using System;
using Boomlagoon.JSON;
using Player;
using UI.MainMenu;
using UnityEngine;

namespace Init.Story
{
    public class Story : MonoBehaviour
    {
        public const string ProgressionKey = "Progression";
        public const string MetalKey = "metalCollected";
        public const string GemsKey = "gemsCollected";
        public const string PremiumRecyclerKey = "premiumRecycler";
        public const string NarrationKeyPrefix = "narration_";

        public static Story Instance { get; private set; }

        public static event Action StoryLoaded;

        /// <summary>
        /// The narration scene named by the story file, or string.Empty when there is none.
        /// </summary>
        public static string NarrationScene = string.Empty;

        protected JSONObject _story;
        public JSONObject Progression { get; private set; }
        public bool IsStoryLoaded { get; private set; }

        /// <summary>
        /// Never above the metal storage capacity (the MetalStorage upgrade's value at its level):
        /// metal beyond it is lost.
        /// </summary>
        public int MetalAvailable
        {
            get { return StoryHelper.MetalAvailable(Progression); }
            set
            {
                var capacity = new Upgrades(_story, Progression).CurrentValue(Upgrade.MetalStorage);
                SetValue(MetalKey, capacity > 0 ? Mathf.Min(value, (int) capacity) : value);
            }
        }

        public int GemsAvailable
        {
            get { return Progression.ContainsKey(GemsKey) ? (int) Progression[GemsKey].Number : 0; }
            set { SetValue(GemsKey, value); }
        }

        public bool HasPremiumRecycler
        {
            get { return Progression.ContainsKey(PremiumRecyclerKey) && Progression[PremiumRecyclerKey].Boolean; }
            set { SetValue(PremiumRecyclerKey, value); }
        }

        protected void Awake()
        {
            Instance = this;
        }

        protected void Start()
        {
            // A story counts as loaded only once its own ReadStoryFile has run.
            IsStoryLoaded = false;
        }

        public void ReadStoryFile()
        {
            _story = JSONObject.Parse(Resources.Load<TextAsset>("story").text);
            NarrationScene = _story.ContainsKey("narration") ? _story["narration"].Str : string.Empty;

            // No save, or one that does not parse, starts a new progression.
            Progression = JSONObject.Parse(PlayerPrefs.GetString(ProgressionKey, string.Empty)) ?? new JSONObject();
            new ProgressionVersion(_story).CheckAndUpdate(Progression, (int) _story[ProgressionVersion.VersionKey].Number);

            IsStoryLoaded = true;
            if (StoryLoaded != null)
                StoryLoaded();
        }

        public void Save()
        {
            PlayerPrefs.SetString(ProgressionKey, Progression.ToString());
            PlayerPrefs.Save();
        }

        public bool HasSeenNarration(string narration)
        {
            var key = NarrationKeyPrefix + narration;
            return Progression.ContainsKey(key) && Progression[key].Boolean;
        }

        public void SetNarrationDone(string narration)
        {
            SetValue(NarrationKeyPrefix + narration, true);
            Save();
        }

        /// <summary>
        /// No narration redirect while this story is in charge; the next ReadStoryFile restores it.
        /// </summary>
        public void DisableNarration()
        {
            NarrationScene = string.Empty;
        }

        public JSONObject StoryJson()
        {
            return _story;
        }

        /// <summary>
        /// From the base health left at the end (0 to 100): GOLD from 75, SILVER from 50, BRONZE
        /// above 0, INCOMPLETE when the base fell.
        /// </summary>
        public LevelSelector.Completion MedalForLevel()
        {
            var health = Base.MainBase.FinalBaseHealth;
            if (health >= 75f)
                return LevelSelector.Completion.GOLD;
            if (health >= 50f)
                return LevelSelector.Completion.SILVER;
            if (health > 0f)
                return LevelSelector.Completion.BRONZE;
            return LevelSelector.Completion.INCOMPLETE;
        }

        private void SetValue(string key, JSONValue value)
        {
            if (Progression.ContainsKey(key))
                Progression[key] = value;
            else
                Progression.Add(key, value);
        }
    }
}
