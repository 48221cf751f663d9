/*
 * Draws a debug menu of cheat buttons when isOpenMenu is set, each acting at once on the frame it
 * is clicked. The buttons add 100,000,000 coins, add 100,000 experience, unlock every weapon
 * entry, and reset each skill's m_isFirstFree field to 0.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// 用于测试上帝功能，可以添加金币玻璃经验等
	/// </summary>
	public class MyDebugTools : TMonoSingleton<MyDebugTools>
	{
		/// <summary>
		/// 是否开启上帝按钮
		/// </summary>
		public bool isOpenMenu;

		/// <summary>
		/// 人物减速倍率
		/// </summary>
		public double debugLifeRate = 1;

		void OnGUI()
		{
			// OnGUI runs during each GUI event, so clearing the flag hides the menu at once.
			if (!isOpenMenu)
				return;

			if (ButtonClick("添加大量金钱"))
			{
				PlayerInfoMgr.AddCoins(100000000);
			}

			if (ButtonClick("添加大量经验"))
			{
				PlayerInfoMgr.AddExp(100000);
			}

			if (ButtonClick("解锁所有武器"))
			{
				for (int i=0;i<DataClassHandler<GameData>.data.GetWeaponDataList().Count;i++)
				{
					DataClassHandler<GameData>.data.GetWeaponDataList()[i].SetIsOnlock();
				}
			}

			if (ButtonClick("一次技能免广告"))
			{
				for (int i = 0; i < DataClassHandler<GameData>.data.GetSkillDataList().Count; i++)
				{
					DataClassHandler<GameData>.data.GetSkillDataList()[i].m_isFirstFree = 0;
				}
			}
		}

		/// <summary>
		/// 调试工具的点击调试
		/// </summary>
		/// <returns>点击时的状态.</returns>
		/// <param name="buttonName">Button name.</param>
		public bool ButtonClick(string buttonName)
		{
			// GUILayout.Button returns true only for the click event, so each press triggers its
			// action once.
			return GUILayout.Button(buttonName, GUILayout.Width(200), GUILayout.Height(120));
		}
	}
}
