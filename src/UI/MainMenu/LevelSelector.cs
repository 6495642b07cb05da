/*
 * The level chosen on the menu, kept as a static PlayerPrefs property like WallSelector's, and the
 * medals a level can be completed with, in increasing order so medals compare by value. Medals are
 * stored as their names and read back with Parse.
 */
using System;
using UnityEngine;

namespace UI.MainMenu
{
	public static class LevelSelector
	{
		public enum Completion
		{
			INCOMPLETE,
			BRONZE,
			SILVER,
			GOLD
		}

		/// <summary>
		/// The levelfile of the selected level, empty when none was chosen.
		/// </summary>
		public static string SelectedLevel
		{
			get
			{
				return PlayerPrefs.GetString("SelectedLevel", string.Empty);
			}

			set
			{
				PlayerPrefs.SetString("SelectedLevel", value);
			}
		}

		/// <summary>
		/// Reads a medal stored with ToString(). Unknown text throws, as Enum.Parse does.
		/// </summary>
		public static Completion Parse(string medal)
		{
			return (Completion)Enum.Parse(typeof(Completion), medal);
		}
	}
}
