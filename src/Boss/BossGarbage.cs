/*
 * The garbage a boss leaves: the weapon it carried (WeaponName, the big gun's name in the story, at
 * UpgradeLevel). Instance is the one in play, null once it is recycled or gone.
 */
using Scraps;

namespace Boss
{
	public class BossGarbage : AGarbage
	{
		public static BossGarbage Instance { get; private set; }

		public string WeaponName;
		public int UpgradeLevel;

		/// <summary>
		/// The name with its upgrade level when there is one, e.g. "Tesla +2".
		/// </summary>
		public string WeaponFullName
		{
			get { return this.UpgradeLevel > 0 ? string.Format("{0} +{1}", this.WeaponName, this.UpgradeLevel) : this.WeaponName; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Instance = this;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			if (Instance == this)
				Instance = null;
		}

		protected override void HandToRecycler()
		{
			Player.Recycler.Recycler.Instance.Recycle(this);
		}
	}
}
