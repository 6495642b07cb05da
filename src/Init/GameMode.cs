/*
 * Publishes the build settings chosen in the inspector through static properties backed by
 * PlayerPrefs, so code without a scene reference can read them. Awake writes the parameters, turns
 * debug mode on when the cheat file exists, and applies the LightAubonne2016 preset when that
 * version is selected. IsUnderground depends only on the application identifier.
 */
using System;
using Player.BigGuns;
using Player.SpecialAbilities;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Init
{
	public class GameMode : MonoBehaviour
	{
		public enum TargetGroups
		{
			None,
			Mobile,
			PCConsole
		}

		public enum Versions
		{
			None,
			LightAubonne2016,
			Full
		}
		
		public TargetGroups ParamTargetGroup;
		public Versions ParamVersion;
		public bool ParamUseRotationReload;
		public bool ParamIsEditorDebugMode;
		
		public static TargetGroups Target
		{
			get
			{
				var str = PlayerPrefs.GetString("TargetGroup", TargetGroups.Mobile.ToString());
				// Parsing ignores case but throws on text that names no member of the enum. The
				// default is Mobile when the key was never written.
				return (TargetGroups) Enum.Parse(typeof(TargetGroups), str, true);
			}
			private set { PlayerPrefs.SetString("TargetGroup", value.ToString()); }
		}
		
		public static Versions Version
		{
			get
			{
				var str = PlayerPrefs.GetString("Version", Versions.Full.ToString());
				return (Versions) Enum.Parse(typeof(Versions), str, true);
			}
			private set { PlayerPrefs.SetString("Version", value.ToString()); }
		}
		
		public static bool UseRotationReload
		{
			get
			{
				var val = PlayerPrefs.GetInt("UseRotationReload", 0);
				return val != 0;
			}
			private set { PlayerPrefs.SetInt("UseRotationReload", value ? 1 : 0); }
		}

		public static bool IsDebugMode
		{
			get { return PlayerPrefs.GetInt("IsDebugMode", 0) == 1; }
			set { PlayerPrefs.SetInt("IsDebugMode", value ? 1 : 0); }
		}

		public static bool IsUnderground
		{
			// The check ignores case, so any identifier containing "underground" in any casing
			// counts.
			get { return Application.identifier.ToLower().Contains("underground"); }
		}
		
		private void Awake()
		{
			// These writes happen before the switch below, which reads Version back from
			// PlayerPrefs rather than from ParamVersion.
			Target = ParamTargetGroup;
			Version = ParamVersion;
			UseRotationReload = ParamUseRotationReload;

			// Debug mode follows the existence of yamgun.debug in persistentDataPath, so it is
			// reset on each Awake.
			var isCheatEnabled = System.IO.File.Exists(CheatFile());
			IsDebugMode = isCheatEnabled;
			
			switch (Version)
			{
				case Versions.LightAubonne2016:
					SetForLightAubonne2016();
					break;
			}
		}
		
		private void SetForLightAubonne2016()
		{
			ABigGun.SelectedBigGun = ABigGun.BigGunType.VULCAIN_GUN;
			ASpecialAbility.SelectedSpecialAbility = ASpecialAbility.SpecialAbilities.TIMEFREEZE;
			// Setting TUTO_FIRST_TIME makes GameLoader open the menu instead of "chapter0". The
			// other flags mark the remaining tutorials as already seen.
			PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1);
			PlayerPrefs.SetInt("TUTO_RECYCLING", 1);
			PlayerPrefs.SetInt("TUTO_SPECAMMO", 1);
			PlayerPrefs.SetInt("TUTO_BIGGUN_1", 1);
			PlayerPrefs.SetInt("TUTO_BIGGUN_2", 1);
			PlayerPrefs.SetInt("TUTO_BIGGUN_3", 1);
			PlayerPrefs.SetInt("TUTO_SPECAB_1", 1);
			PlayerPrefs.SetInt("TUTO_SPECAB_2", 1);
			PlayerPrefs.SetInt("TUTO_SPECAB_3", 1);
		}
	    
		public static string CheatFile()
		{
			return Application.persistentDataPath + "/yamgun.debug";
		}
	}
}
