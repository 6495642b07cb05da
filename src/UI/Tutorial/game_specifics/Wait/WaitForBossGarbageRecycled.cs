/*
 * Tutorial wait for boss levels. It records the weapon carried by the boss garbage, may end the
 * step at once depending on whether the player already owns that weapon, and otherwise waits for
 * the garbage to disappear. On a non-boss level it disables itself once the story loads.
 */
using System.Linq;
using Boomlagoon.JSON;
using Boss;
using Enemies;
using UnityEngine;

namespace UI.Tutorial.game_specifics.Wait
{
    public class WaitForBossGarbageRecycled : MonoBehaviour
    {
        public string FormatIfUnlockedWeapon;
        public string FormatIfUpgradedWeapon;
        public bool NeedBigGun;

        private string _weaponName; 
        private int _upgradeLevel;
        private bool _done;

        void Awake()
        {
            _done = false;
            Init.Story.Story.StoryLoaded += OnStoryLoaded;
		}

		void OnStoryLoaded()
		{
            if (!Init.Story.InGameStory.Instance.IsBossLevel(UI.MainMenu.LevelSelector.SelectedLevel))
            {
                enabled = false;
                return;
            }

            // This is the same call CheatSpawners makes for Cheat, and the early exits below pair
            // it with EnemySpawned.
            YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
        }

        void OnDestroy()
        {
            Init.Story.Story.StoryLoaded -= OnStoryLoaded;
        }

        void Update()
        {
            if (_done)
            {
                return;
            }

            // _weaponName stays null until the garbage is first seen, so this block runs only
            // once.
            if (BossGarbage.Instance != null && _weaponName == null)
            {
                // While the BossGarbage exists, save which kind of weapon it contains
                _weaponName = BossGarbage.Instance.WeaponFullName;
                _upgradeLevel = BossGarbage.Instance.UpgradeLevel;

                // Only accept it, if the player didn't already have this weapon
                JSONArray bigGuns = Init.Story.StoryHelper.BigGunsJson(Init.Story.Story.Instance.StoryJson());

                // The early exit happens when the weapon is owned and NeedBigGun is false, or when
                // it is not owned and NeedBigGun is true. The other two cases fall through and
                // keep waiting.
                if (bigGuns.Any(x => x.Obj["text"].Str == BossGarbage.Instance.WeaponName))
                {
                    if (NeedBigGun == false)
                    {                        
                        // We already have this weapon, success!
                        YAMGEnemiesSpawn.Instance.EnemySpawned();

                        enabled = false;

                        Base.MainBase.Instance.RegenOverTime = 0;
                        return;
                    }
                }
                else
                {
                    if (NeedBigGun)
                    {                        
                        YAMGEnemiesSpawn.Instance.EnemySpawned();

                        enabled = false;

                        Base.MainBase.Instance.RegenOverTime = 0;
                        return;
                    }
                }

                // Not yet. Make it so that this step won't do anything, and let the
                // player gather YAMG enough
                SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
                
            }


            // The next step's text uses the upgraded format when the garbage carried an upgrade
            // level above 0 and the unlock format otherwise, with the weapon name as {0}. _done
            // then stops all further checks.
            if (_weaponName != null && BossGarbage.Instance == null)
            {
                GetComponent<TutorialStep>().NextStep.TextToSay = string.Format(_upgradeLevel > 0
                    ? FormatIfUpgradedWeapon
                    : FormatIfUnlockedWeapon, _weaponName);

                SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
                _done = true;
            }
           
        }
    }
}
