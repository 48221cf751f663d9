/*
 * Checks that the shared one-time boot ran its four start-up nodes in order and loaded every
 * preloaded table. It also checks that the save file was written within the auto-save delay, and
 * that the gaming panel shows the player's coins, a full 250/250 shot count and the same shooter
 * as the game controller.
 */
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		public StartTests()
		{
			TestGame.Boot();
		}

		[Fact]
		public void StartRunsTheNodesInOrderAndOpensTheGamingPanel()
		{
			string log = TestGame.log.ToString();
			int env = log.IndexOf("ExecuteNode:InitEnvironmentNode");
			int table = log.IndexOf("ExecuteNode:LoadTableNode");
			int module = log.IndexOf("ExecuteNode:InitModuleNode");
			int login = log.IndexOf("ExecuteNode:LoginNode");
			// IndexOf gives -1 for a missing entry, so env >= 0 plus the strict chain proves all
			// four nodes ran, in this order. The whole log becomes the failure message.
			Assert.True(env >= 0 && env < table && table < module && module < login, log);

			foreach (TDTableMetaData meta in TDTableConfig.preLoadTableList)
			{
				Assert.Contains("Table loaded: " + meta.tableName, log);
			}
			Assert.True(TDGroundTable.count > 0 && TDMissionTable.count > 0 && TDWheelTable.count > 0);
			Assert.True(TestGame.RunUntil(() => File.Exists(DataClassHandler<GameData>.dataFilePath), DataClassHandler<GameData>.AUTO_SAVE_DELAY + 1f));

			NewGamingPanel panel = TestGame.Panel<NewGamingPanel>(UIID.GamingPanel);
			Assert.NotNull(panel);
			Assert.Equal(StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins), TestGame.Field<Text>(panel, "m_GoldText").text);
			Assert.Equal("250/250", TestGame.Field<Text>(panel, "m_ShooterText").text);
			Assert.NotNull(GameCtrl.S.LawnMower);
			Assert.Same(GameCtrl.S.MainShooter, panel.MainShooter);
		}
	}
}
