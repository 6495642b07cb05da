using UnityEngine;

namespace OnlineServices
{
	/// <summary>
	/// Base component for achievement scripts; it holds only the shared list of achievement names.
	/// </summary>
	public class Achievements : MonoBehaviour
	{
		/// <summary>
		/// Values are fixed integers so serialized inspector entries keep pointing at the same
		/// achievement if members are reordered.
		/// </summary>
		public enum Names
		{
			/// <summary>
			/// Zero is kept as an unset default for serialized fields.
			/// </summary>
			None = 0,
			Supershot = 1,
			Tesla = 2,
			Laser = 3,
			Vulcain = 4,
			AtomicNode = 5,
			TimeFreeze = 6,
			Jammer = 7,
			Blast = 8,
			Napalm = 9,
			SecondWall = 10,
			FirstKill = 11,
			Seargent = 12,
			Captain = 13,
			Colonel = 14,
			General = 15,
			UpgradeMaster = 16,
			FullPower = 17,
			BigBecky = 18,
			WorldSaver = 19,
			AllGold = 20,
			GhostKiller = 21,
			Arachnophobic = 22,
			CantTouchThis = 23,								// freezing the mosquitor while it's in the boss zone
			SpiderSquasher = 24,
			Marksman = 25,									// end the game with 10 challenges done
			Exterminator = 26,
			BonusCollector = 27,
			BackStabber = 28,
			ProProtector = 29,
			CarrerStart = 30,
			GoodRecycler = 31,
			Warlord = 32,
			Chemist = 33,									// kill enemies with the acid
			Archer = 34,									// shoot the mosquitor with the piercing bullet
			Ram = 35,										// crush the mosquitor with the dum-dum bullet
			DemolitionMan = 36,								// kill 5 enemies in one explosion
			HeavyWeapon = 37,								// get a big gun crate
			HighSkills = 38,								// get an ability crate
			Mitosis = 39,
			Fisherman = 40,
			ShoppingAddict = 41,
			Rewarded = 42,
		}
	}
}
