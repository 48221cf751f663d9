/*
 * Keeps the buzzer setting as a singleton and saves it in PlayerPrefs.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class Setting : TSingleton<Setting>
	{
		public override void OnSingletonInit ()
		{
			LoadPrefs ();
		}

		public bool isBuzzerAble
		{
			get
			{ 
				return m_IsBuzzerAble;
			}

			set
			{
				// An unchanged value returns early and skips the PlayerPrefs write.
				if (m_IsBuzzerAble == value)
					return;

				m_IsBuzzerAble = value;
				// The stored value is inverted, with 0 meaning enabled, to match the load below.
				PlayerPrefs.SetInt(BUZZER, value ? 0 : 1);
			}
		}

		private bool m_IsBuzzerAble = false;

		private const string BUZZER = "BUZZER";

		private void LoadPrefs()
		{
			// Player Prefs
			m_IsBuzzerAble = PlayerPrefs.GetInt(BUZZER).Equals(0);
		}
	}
}
