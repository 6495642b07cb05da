/*
 * Counts gameplay events in two JSON objects. Statistics holds lifetime totals stored in
 * PlayerPrefs under "Stats", and _currentLevelStatistics holds counts for the current level until
 * ResetTempStats replaces it. Add methods go through IncrementStat, which raises both counts and
 * fires OnStatsUpdated. Getters choose one of the objects with onlyCurrentWave. Reading a missing
 * key inserts it with 0, so getters also change the objects. Save stores only the lifetime totals;
 * the per-level counts are never stored.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Boomlagoon.JSON;
using Enemies;
using Player;
using UnityEngine;

namespace Init.Story
{
    public class Stats
    {
        public delegate void StatsLoadedEvent();
        /// <summary>
        /// Raised at the end of ReadStatsFile. On the first Init, called from the constructor, no
        /// handler can be attached yet, so only later reloads reach subscribers.
        /// </summary>
        public event StatsLoadedEvent OnStatsLoaded;

        public delegate void StatsUpdatedEvent(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue);
        /// <summary>
        /// Handlers receive the lifetime total and the current-level count, each before and after
        /// the change.
        /// </summary>
        public event StatsUpdatedEvent OnStatsUpdated;

        public bool StatsLoaded { get; private set; }
        
        public const string PERSISTANCE_KEY = "Stats";

        public const string TotalEnemiesKilledKey = "EnemiesKilled";
        public const string DamageDoneKey = "DamageDone";
        public const string MetalEarnedKey = "MetalEarned";
        public const string GemsEarnedKey = "GemsEarned";
        public const string EnemyKilledKey = "Killed";
        
        public const string TrucksGeneratedKey = "TrucksGenerated";
        public const string TotalTrucksGeneratedKey = "TotalTrucksGenerated";
        public const string TrucksCollectedKey = "TrucksCollected";
        public const string TotalTrucksCollectedKey = "TotalTrucksCollected";
        
        /// <summary>
        /// These are prefixes. A bonus named "X" is counted under "IGB_X" and its metal under
        /// "IGB_Metal_X".
        /// </summary>
        public const string InGameBonusKey = "IGB_";
        public const string InGameBonusMetalKey = "IGB_Metal_";

        public const string MarkKey = "Mark_";
        public const string MedalKey = "Medal_";
        
        public const string BulletShotKey = "BulletsShot";
        public const string BulletHitKey = "BulletsHit";
        public const string BulletMissKey = "BulletMiss";
        public const string HitStreakKey = "HitStreak";
        public const string MaxHitStreakKey = "MaxHitStreak";

        public const string ZeroAmmoKey = "ZeroAmmo";
        public const string AmmoCollectedKey = "AmmoCollected";

        public const string TiltsKey = "Tilts";
        public const string WallDamageKey = "TotalWallDamage";
        
        public const string SpiderMamaPerfectKey = "SpiderMamaPerfectKills";

        public const string BigGunCratesKey = "BugGunCratesCollected";
        public const string SpecialAbilitiesCratesKey = "SpecialAbilitiesCratesCollected";

        public const string GunFactoryOpenedKey = "GunFacOpened";

        public const string GreenCellDuplications = "GreenCellDuplications";
       
        public const string HiddenJellyfishKillsKey = "HiddenJellyfishKillsKey"; 
        
        public JSONObject Statistics;
        /// <summary>
        /// Holds only the current level's counts and is replaced by ResetTempStats; ReadStatsFile
        /// leaves it untouched.
        /// </summary>
        private JSONObject _currentLevelStatistics;

        private static Stats _instance;
        
        /// <summary>
        /// Created on first access, which also loads the saved totals.
        /// </summary>
        public static Stats Instance { get { return _instance ?? (_instance = new Stats()); } }

        private Stats()
        {
            Init();
        }

        public void Init()
        {
            // The per-level counts are reset before the saved totals are loaded.
            ResetTempStats();
            ReadStatsFile();
        }

        public void ReadStatsFile()
        {
            Statistics = JSONObject.Parse(PlayerPrefs.GetString(PERSISTANCE_KEY, string.Empty));
            // When parsing yields null, an empty object is used, so later lookups and Save have a
            // target.
            if (Statistics == null)
            {
                Statistics = new JSONObject();
            }

            StatsLoaded = true;
            
            if (OnStatsLoaded != null) OnStatsLoaded();
        }

        public void Save()
        {
            if (Statistics != null)
            {
                PlayerPrefs.SetString(PERSISTANCE_KEY, Statistics.ToString());
                // PlayerPrefs.Save writes the preferences to disk right away instead of waiting
                // for the application to quit.
                PlayerPrefs.Save();
            }
        }

        public void ResetTempStats()
        {
            _currentLevelStatistics = new JSONObject();
        }

        private void IncrementStat(string key, int toAdd = 1)
        {
            // GetCount inserts a missing key with 0, so Statistics[key] exists before its Number
            // is set. For example, a total of 7, a level count of 2 and toAdd 3 give 10 and 5, and
            // the event fires with (key, 7, 10, 2, 5).
            var currentTotalValue = GetCount(key, false);
            var newTotalValue = currentTotalValue + toAdd;
            Statistics[key].Number = newTotalValue;
            
            var currentGameValue = GetCount(key, true);
            var newGameValue = currentGameValue + toAdd;
            _currentLevelStatistics[key].Number = newGameValue;
            
            FireStatsUpdatedEvent(key, currentTotalValue, newTotalValue, currentGameValue, newGameValue);
        }

        private void IncrementCurrentStat(string key, int toAdd = 1)
        {
            // Changes only the current-level count; the event passes the unchanged total as both
            // old and new total.
            var currentTotalValue = GetCount(key, false);
            var currentGameValue = GetCount(key, true);
            
            var newGameValue = currentGameValue + toAdd;
            _currentLevelStatistics[key].Number = newGameValue;
            
            FireStatsUpdatedEvent(key, currentTotalValue, currentTotalValue, currentGameValue, newGameValue);
        }

        public void AddMetal(int count)
        {
            IncrementStat(MetalEarnedKey, count);
        }

        public void AddGems(int count)
        {
            IncrementStat(GemsEarnedKey, count);
        }

        public void AddKill(Enemy.EnemiesTypes type, int lvl, float enemyHitPoints)
        {
            // Damage is stored as hit points × 100 in an int, which keeps two decimals. It is
            // recorded even for the NULL type, before the early return.
            IncrementStat(DamageDoneKey, (int) (enemyHitPoints * 100));

            if (type == Enemy.EnemiesTypes.NULL)
                return;

            // The key joins the enum name, the level and "Killed". GetKillCount reads it back with
            // the same pattern.
            var enemyKey = type + lvl.ToString() + EnemyKilledKey;
            IncrementStat(enemyKey);
            IncrementStat(TotalEnemiesKilledKey);
        }

        public void AddTruckGenerated(BulletPool.BulletType type)
        {
            var truckKey = type + TrucksGeneratedKey;
            IncrementStat(truckKey);
            IncrementStat(TotalTrucksGeneratedKey);
        }

        public void AddTruckCollected(BulletPool.BulletType type)
        {
            var truckKey = type + TrucksCollectedKey;
            IncrementStat(truckKey);
            IncrementStat(TotalTrucksCollectedKey);
        }

        public void AddInGameBonus(string text, int reward)
        {
            var countKey = InGameBonusKey + text;
            var metalKey = InGameBonusMetalKey + text;

            IncrementStat(countKey);
            // The occurrence count grows by one and the metal key grows by reward.
            IncrementStat(metalKey, reward);
        }

        public void AddMark(string name)
        {
            IncrementStat(MarkKey + name);
        }

        public void AddShot()
        {
            IncrementStat(BulletShotKey);
        }

        public void AddHit()
        {
            IncrementStat(BulletHitKey);
            IncrementStat(HitStreakKey);

            // Here onlyCurrentWave true gives the current-level values, so currentStreak and
            // maxStreak are per level, while the game variables hold the lifetime totals.
            var currentStreak = GetCurrentStreak(true);
            var maxStreak = GetMaxStreak(true);

            var gameCurrentStreak = GetCurrentStreak(false);
            var gameMaxStreak = GetMaxStreak(false);

            // Because the streak rises by one per hit, the max only needs to grow by one to stay
            // equal. For example, with a level streak of 3 and a level max of 2, the max becomes
            // 3. The lifetime max also grows when the lifetime streak has passed it.
            if (currentStreak > maxStreak)
            {
                if (gameCurrentStreak > gameMaxStreak)
                {
                    IncrementStat(MaxHitStreakKey);
                }
                else
                {
                    IncrementCurrentStat(MaxHitStreakKey);
                }
            }
        }

        public void AddMiss()
        {
            IncrementStat(BulletMissKey);
            // A miss zeroes the streak in both the level and the lifetime objects; the max values
            // are kept.
            ResetStat(HitStreakKey);
        }

        public void AddTilt()
        {
            IncrementStat(TiltsKey);
        }

        public void AddZeroAmmo()
        {
            IncrementStat(ZeroAmmoKey);
        }

        public void AddAmmoCollected(int nb)
        {
            IncrementStat(AmmoCollectedKey, nb);
        }

        public void AddWallDamage(int damage)
        {
            IncrementStat(WallDamageKey, damage);   
        }

        public void AddSpiderMamaPerfectKill()
        {
            IncrementStat(SpiderMamaPerfectKey);
        }

        public void AddBigGunCrateCollected()
        {
            IncrementStat(BigGunCratesKey);
        }

        public void AddSpecialAbilityCrateCollected()
        {
            IncrementStat(SpecialAbilitiesCratesKey);
        }

        public void AddGunFacOpened()
        {
            IncrementStat(GunFactoryOpenedKey);
        }

        public void AddGreenCellDuplication()
        {
            IncrementStat(GreenCellDuplications);
        }

        public void AddHiddenJellyfishKill()
        {
            IncrementStat(HiddenJellyfishKillsKey);
        }

        private int GetCount(string key, bool onlyCurrentWave)
        {
            // Reading a key that is missing adds it with 0 to the chosen object, so even a plain
            // query grows the data that Save writes.
            var statsToUse = onlyCurrentWave ? _currentLevelStatistics : Statistics;

            if (!statsToUse.ContainsKey(key))
            {
                statsToUse.Add(key, 0);
            }

            return (int) statsToUse[key].Number;
        }

        private void ResetStat(string key)
        {
            var tempStats = _currentLevelStatistics;
            var allStats = Statistics;

            // Both keys are created first, so the previous values read below are 0 instead of
            // failing for a stat that was never counted.
            if (!tempStats.ContainsKey(key))
            {
                tempStats.Add(key, 0);
            }
            if (!allStats.ContainsKey(key))
            {
                allStats.Add(key, 0);
            }

            var previousTotalValue = (int) allStats[key].Number;
            var previousGameValue = (int) tempStats[key].Number;
            
            tempStats[key].Number = 0;
            allStats[key].Number = 0;
            
            FireStatsUpdatedEvent(key, previousTotalValue, 0, previousGameValue, 0);
        }

        public int GetInGameBonusCount(string bonusName, bool onlyCurrentWave = true)
        {
            var key = InGameBonusKey + bonusName;
            return GetCount(key, onlyCurrentWave);
        }

        public int GetKillCount(bool onlyCurrentWave = true)
        {
            return GetCount(TotalEnemiesKilledKey, onlyCurrentWave);
        }

        public int GetKillCount(Enemy.EnemiesTypes type, bool onlyCurrentWave = true)
        {
            // Sums every recorded level, "<type><level>Killed", a missing level included: with
            // only levels 1 and 2 recorded, both are counted.
            var nb = 0;
            var statsToUse = onlyCurrentWave ? _currentLevelStatistics : Statistics;
            // Matches only keys for this enum name followed by digits and then "Killed", so every
            // level of the type is counted. A key without a level number does not match.
            var levelKey = new Regex("^" + type + @"\d+" + EnemyKilledKey + "$");

            foreach (var stat in statsToUse)
            {
                if (levelKey.IsMatch(stat.Key))
                    nb += (int) stat.Value.Number;
            }

            return nb;
        }

        public int GetKillCount(Enemy.EnemiesTypes type, int lvl, bool onlyCurrentWave)
        {
            // Returns 0 for NULL without creating a key, since AddKill never records a per-type
            // kill for it.
            if (type == Enemy.EnemiesTypes.NULL) return 0;
            
            var enemyKey = type + lvl.ToString() + EnemyKilledKey;
            return GetCount(enemyKey, onlyCurrentWave);
        }

        public int GetDamageCount(bool onlyCurrentWave = true)
        {
            // Reverses the ×100 scaling from AddKill and rounds down. For example, a stored 125
            // gives 1.
            return (int) (GetCount(DamageDoneKey, onlyCurrentWave) / 100f);
        }

        public int GetInGameBonusMetalCount(string bonusName, bool onlyCurrentWave)
        {
            var key = InGameBonusMetalKey + bonusName;
            return GetCount(key, onlyCurrentWave);
        }

        public Dictionary<string, int> GetAllInGameBonusCount(bool onlyCurrentWave)
        {
            var allBonus = new Dictionary<string, int>();
            var statsToUse = onlyCurrentWave ? _currentLevelStatistics : Statistics;
            foreach (var stat in statsToUse)
            {
                // Only metal keys with a positive amount are listed. Reading the earlier ones
                // through GetCount has already inserted zero entries, which this check leaves out.
                if (stat.Key.StartsWith(InGameBonusMetalKey) && stat.Value.Number > 0)
                {
                    // Index 2 of "IGB_Metal_X" split on '_' is "X". A bonus name that itself
                    // contains '_' is cut at its first underscore, and two names cut to the same
                    // text make Add throw.
                    var bonusName = stat.Key.Split('_')[2];
                    allBonus.Add(bonusName, (int) stat.Value.Number);
                }
            }

            return allBonus;
        }

        public int GetMetalCount(bool onlyCurrentWave = true)
        {
            return GetCount(MetalEarnedKey, onlyCurrentWave);
        }

        public int GetGemsCount(bool onlyCurrentWave)
        {
            return GetCount(GemsEarnedKey, onlyCurrentWave);
        }

        public int GetMarksCount(string name, bool onlyCurrentWave)
        {
            var key = MarkKey + name;
            return GetCount(key, onlyCurrentWave);
        }

        public int GetBulletShotCount(bool onlyCurrentWave = true)
        {
            return GetCount(BulletShotKey, onlyCurrentWave);
        }

        public int GetBulletHitCount(bool onlyCurrentWave)
        {
            return GetCount(BulletHitKey, onlyCurrentWave);
        }

        public int GetBulletMissCount(bool onlyCurrentWave)
        {
            return GetCount(BulletMissKey, onlyCurrentWave);
        }

        public int GetCurrentStreak(bool onlyCurrentWave)
        {
            return GetCount(HitStreakKey, onlyCurrentWave);
        }

        public int GetMaxStreak(bool onlyCurrentWave = true)
        {
            return GetCount(MaxHitStreakKey, onlyCurrentWave);
        }

        public int GetZeroAmmo(bool onlyCurrentWave = true)
        {
            return GetCount(ZeroAmmoKey, onlyCurrentWave);
        }

        public int GetAmmoCollected(bool onlyCurrentWave = true)
        {
            return GetCount(AmmoCollectedKey, onlyCurrentWave);
        }

        public int GetTiltsCount(bool onlyCurrentWave = true)
        {
            return GetCount(TiltsKey, onlyCurrentWave);
        }

        public int GetTrucksGeneratedCount(bool onlyCurrentWave = true)
        {
            return GetCount(TotalTrucksGeneratedKey, onlyCurrentWave);
        }

        public int GetTrucksGeneratedCount(BulletPool.BulletType type, bool onlyCurrentWave)
        {
            var truckKey = type + TrucksGeneratedKey;
            return GetCount(truckKey, onlyCurrentWave);
        }

        public int GetTrucksCollectedCount(bool onlyCurrentWave = true)
        {
            return GetCount(TotalTrucksCollectedKey, onlyCurrentWave);
        }

        public int GetTrucksCollectedCount(BulletPool.BulletType type, bool onlyCurrentWave = true)
        {
            var truckKey = type + TrucksCollectedKey;
            return GetCount(truckKey, onlyCurrentWave);
        }

        public int GetWallDamage(bool onlyCurrentWave = true)
        {
            return GetCount(WallDamageKey, onlyCurrentWave);
        }

        public int GetSpiderMamaPerfectCount(bool onlyCurrentWave = true)
        {
            return GetCount(SpiderMamaPerfectKey, onlyCurrentWave);
        }

        public int GetBigGunCratesCollected(bool onlyCurrentWave = true)
        {
            return GetCount(BigGunCratesKey, onlyCurrentWave);
        }

        public int GetSpecialAbilityCratesCollected(bool onlyCurrentWave = true)
        {
            return GetCount(SpecialAbilitiesCratesKey, onlyCurrentWave);
        }

        public int GetGunFacOpeningCount(bool onlyCurrentWave)
        {
            return GetCount(GunFactoryOpenedKey, onlyCurrentWave);
        }

        public int GetGreenCellDuplicationCount(bool onlyCurrentWave)
        {
            return GetCount(GreenCellDuplications, onlyCurrentWave);
        }

        public int GetHiddenJellyfishKillCount(bool onlyCurrentWave)
        {
            return GetCount(HiddenJellyfishKillsKey, onlyCurrentWave);
        }

        void FireStatsUpdatedEvent(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue)
        {
            // Skipped when no handler is attached.
            if (OnStatsUpdated != null)
                OnStatsUpdated(statKey, previousTotalValue, newTotalValue, previousGameValue, newGameValue);
        }

        public void OnDestroy()
        {
            // Stats is a plain class, not a MonoBehaviour, so this runs only when some code calls
            // it.
            Save();
        }
    }
}
