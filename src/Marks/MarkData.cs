/*
 * What is shown of a mark and what collecting its reward gives: metal and gems.
 */
using System;
using UnityEngine;

namespace Marks
{
	[Serializable]
	public class MarkData
	{
		public string Id;
		public string Name;
		public string LongDescription;
		public Sprite Icon;
		public Sprite LevelIcon;
		public int MetalRewardValue;
		public int GemRewardValue;
	}
}
