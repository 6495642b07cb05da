/*
 * The Vulcain big gun: each round fires one Vulcain bullet from the ship's bullet pool, from the
 * gun's place.
 */

namespace Player.BigGuns
{
	public class VulcainGun : ABigGun
	{
		public VulcainGun()
		{
			this.Type = BigGunType.VULCAIN_GUN;
		}

		protected override void Shoot()
		{
			var bullet = SpaceShip.Instance.BulletPool.GetVulcainBullet();
			bullet.transform.position = this.transform.position;
			bullet.gameObject.SetActive(true);
		}
	}
}
