/*
 * The vacuum that draws scraps to the ship while it is enabled: every garbage within Range turns
 * around the vacuum at RotationSpeed degrees per second while it is pulled in at PullSpeed, and is
 * recycled once it is within CatchRadius.
 */
using System.Linq;
using Scraps;
using UnityEngine;

namespace Base
{
	public class RotatingGravity : MonoBehaviour
	{
		public static RotatingGravity Instance { get; private set; }

		public float Range;
		public float PullSpeed;
		public float RotationSpeed;
		public float CatchRadius;

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		private void Update()
		{
			var center = this.transform.position;

			foreach (var garbage in AGarbage.AllGarbages.ToArray())
			{
				var offset = garbage.transform.position - center;
				if (offset.magnitude > this.Range)
					continue;

				offset = Quaternion.AngleAxis(this.RotationSpeed * Time.deltaTime, Vector3.forward) * offset;
				offset = Vector3.MoveTowards(offset, Vector3.zero, this.PullSpeed * Time.deltaTime);
				garbage.transform.position = center + offset;

				if (offset.magnitude <= this.CatchRadius)
					garbage.Recycle();
			}
		}
	}
}
