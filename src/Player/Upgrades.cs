/*
 * Upgrades bought in the gun factory. The story lists each upgrade ("id", "upgrade" naming an
 * Upgrade member, "values" per level); the progression keeps the level reached under the upgrade's
 * id. LoadUpgrades applies the current values to the player's objects.
 */
using System;
using System.Linq;
using Boomlagoon.JSON;
using Init.Story;
using Player.Cannon.Bullets;

namespace Player
{
	public enum Upgrade
	{
		MetalStorage,
		AmmoCapacity,
		BulletDamage,
	}

	public class Upgrades
	{
		public static readonly Upgrade[] AllUpgrades = (Upgrade[]) Enum.GetValues(typeof(Upgrade));

		private readonly JSONObject _story;
		private readonly JSONObject _progression;

		public Upgrades(JSONObject story, JSONObject progression)
		{
			_story = story;
			_progression = progression;
		}

		/// <summary>
		/// MetalStorage is not applied here: the story caps the metal balance with it.
		/// </summary>
		public void LoadUpgrades()
		{
			if (Recycler.Recycler.Instance != null && MaxLevel(Upgrade.AmmoCapacity) > 0)
				Recycler.Recycler.Instance.AmmoCapacity = (int) CurrentValue(Upgrade.AmmoCapacity);

			if (MaxLevel(Upgrade.BulletDamage) > 0)
				Bullet.BonusHitFactor = CurrentValue(Upgrade.BulletDamage);
		}

		/// <summary>
		/// One value per level; empty when the story has no such upgrade.
		/// </summary>
		public float[] Values(Upgrade upgrade)
		{
			var item = StoryHelper.FindUpgrade(_story, upgrade);
			if (item == null)
				return new float[0];
			return item["values"].Array.Select(v => (float) v.Number).ToArray();
		}

		public string Id(Upgrade upgrade)
		{
			var item = StoryHelper.FindUpgrade(_story, upgrade);
			return item == null ? null : item["id"].Str;
		}

		/// <summary>
		/// The level saved in the progression, 0 when none.
		/// </summary>
		public int CurrentLevel(Upgrade upgrade)
		{
			var progress = StoryHelper.ProgressForItem(_progression, StoryHelper.FindUpgrade(_story, upgrade));
			return progress == null ? 0 : (int) progress.Number;
		}

		public int MaxLevel(Upgrade upgrade)
		{
			return Values(upgrade).Length;
		}

		/// <summary>
		/// The value at the current level (kept within the levels), 0 when the story has no such
		/// upgrade.
		/// </summary>
		public float CurrentValue(Upgrade upgrade)
		{
			var values = Values(upgrade);
			if (values.Length == 0)
				return 0;
			return values[Math.Max(0, Math.Min(CurrentLevel(upgrade), values.Length - 1))];
		}
	}
}
