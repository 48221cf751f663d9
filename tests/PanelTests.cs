/*
 * Tests that drive the game's panels through UIMgr after TestGame.Boot. They open panels, click
 * private buttons by field name with TestGame.Click, read private fields with TestGame.Field and
 * step the engine. All tests share one booted game with its save data and open panels, so tests
 * close the panels they open and restore counters they change. The guide test relies on the state
 * the first start left. One test instead calls TestGame.RunHost on a fresh save folder twice and
 * searches the text it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class PanelTests
	{
		public PanelTests()
		{
			TestGame.Boot();
		}

		private static bool IsOpen<T>(T id) where T : IConvertible
		{
			return UIMgr.S.FindPanel(id) != null;
		}

		/// <summary>The active components of type T on the children of parent.</summary>
		private static List<T> Children<T>(Transform parent) where T : Component
		{
			List<T> list = new List<T>();
			for (int i = 0; i < parent.childCount; i++)
			{
				T com = parent.GetChild(i).GetComponent<T>();
				if (com != null && com.gameObject.activeSelf)
				{
					list.Add(com);
				}
			}
			return list;
		}

		/// <summary>
		/// Opens the skin panel through the gaming panel's skin button and steps one frame before
		/// reading the rows. It returns only the active GamingSkinItem children of the scroll
		/// content.
		/// </summary>
		private static List<GamingSkinItem> OpenSkinRows(out GamingSkinPanel panel)
		{
			TestGame.Click(TestGame.Panel<NewGamingPanel>(UIID.GamingPanel), "m_BtnSkin");
			panel = TestGame.Panel<GamingSkinPanel>(UIID.GamingSkinPanel);
			EngineLoop.Step(EngineLoop.frameTime);
			return Children<GamingSkinItem>(TestGame.Field<ScrollRect>(panel, "m_Scroll").content);
		}

		/// <summary>
		/// The close is awaited for up to 1 s rather than checked at once.
		/// </summary>
		private static void CloseSkinPanel(GamingSkinPanel panel)
		{
			TestGame.Click(panel, "m_BtnClose");
			Assert.True(TestGame.RunUntil(() => !IsOpen(UIID.GamingSkinPanel), 1f));
		}

		private static OfflinePanel OpenOffline(int seconds)
		{
			// As GameMgr opens it after a time away.
			return UIMgr.S.OpenTopPanel(UIID.OfflinePanel, null, seconds) as OfflinePanel;
		}

		[Fact]
		public void SkinPanelUnlocksUpgradesAndUsesSkins()
		{
			GamingSkinPanel panel;
			List<GamingSkinItem> rows = OpenSkinRows(out panel);
			// There is one row per table entry, and the mask panel is open under the skin panel.
			Assert.Equal(TDSkinItemTable.count, rows.Count);
			Assert.True(IsOpen(EngineUI.MaskPanel));
			SkinData skins = TestGame.data.skinData;

			// The last locked skin is found by counting down from the end of the table.
			int locked = TDSkinItemTable.count - 1;
			while (skins.GetSkinLvlData(locked).unlock)
			{
				locked--;
			}
			GamingSkinItem row = rows[locked];
			Assert.True(row.btnUnlock.gameObject.activeSelf);
			// Unlocking also puts the skin in use. usingId, the mower's model name and the row's
			// button texts all follow.
			row.btnUnlock.onClick.Invoke();
			Assert.True(skins.GetSkinLvlData(locked).unlock);
			Assert.Equal(locked, skins.usingId);
			Assert.StartsWith(TDSkinItemTable.GetData(locked).lstModelIds[0], GameCtrl.S.LawnMower.m_Model.name);
			Assert.Equal("InUse", row.txtBtnUse.text);
			Assert.False(row.btnUnlock.gameObject.activeSelf);

			int lvl = skins.GetSkinLvlData(locked).lvl;
			// Each upgrade raises the level by one and the label shows "Lvl." with the new level.
			row.btnUpgrade.onClick.Invoke();
			Assert.Equal(lvl + 1, skins.GetSkinLvlData(locked).lvl);
			Assert.Equal("Lvl." + (lvl + 1), row.txtLvl.text);

			// Using skin 0 takes the use away from the unlocked row, whose button text goes back
			// to "Use".
			rows[0].btnUse.onClick.Invoke();
			Assert.Equal(0, skins.usingId);
			Assert.StartsWith(TDSkinItemTable.GetData(0).lstModelIds[0], GameCtrl.S.LawnMower.m_Model.name);
			Assert.Equal("Use", row.txtBtnUse.text);

			CloseSkinPanel(panel);
			// The mask stays only for the chest or reward panel, which open it too.
			Assert.Equal(IsOpen(UIID.BoxShowPanel) || IsOpen(UIID.RewardPanel), IsOpen(EngineUI.MaskPanel));
		}

		[Fact]
		public void SkinUpgradeStopsAtLevelTenAndLockedSkinCannotBeUsed()
		{
			GamingSkinPanel panel;
			List<GamingSkinItem> rows = OpenSkinRows(out panel);
			SkinData skins = TestGame.data.skinData;
			int usingId = skins.usingId;
			// Use on any locked row is ignored, so usingId stays the same.
			for (int i = 0; i < rows.Count; i++)
			{
				if (!skins.GetSkinLvlData(i).unlock)
				{
					rows[i].btnUse.onClick.Invoke();
				}
			}
			Assert.Equal(usingId, skins.usingId);

			GamingSkinItem row = rows[0];
			// Upgrade is clicked until the button is no longer interactable, at most 12 times. The
			// level stops at 10 with a profit of "x2.0", and the ad upgrade is hidden.
			for (int i = 0; i < 12 && row.btnUpgrade.interactable; i++)
			{
				row.btnUpgrade.onClick.Invoke();
			}
			Assert.Equal(10, skins.GetSkinLvlData(0).lvl);
			Assert.Equal("x2.0", row.txtProfit.text);
			Assert.False(row.objAdUp.activeSelf);
			Assert.True(row.txtBtnUpgrade.gameObject.activeSelf);
			CloseSkinPanel(panel);
		}

		[Fact]
		public void OfflinePanelGetPaysAndDoublePaysTwiceAfterAd()
		{
			// 100 s away pays base coin × 100 through the plain button.
			BigInteger reward = GameCtrl.S.GetBaseCoin() * 100;
			OfflinePanel panel = OpenOffline(100);
			BigInteger coins = PlayerInfoMgr.playerCoins;
			TestGame.Click(panel, "m_GetReward");
			Assert.Equal(coins + reward, PlayerInfoMgr.playerCoins);
			Assert.False(IsOpen(UIID.OfflinePanel));

			// On the second opening the double button shows twice the reward. Paying through it
			// also counts one watched ad.
			panel = OpenOffline(100);
			Assert.Equal("+" + StringHelper.FormatBigBonus(reward * 2), TestGame.Field<Text>(panel, "m_DoubleRewardText").text);
			coins = PlayerInfoMgr.playerCoins;
			int ads = TestGame.data.GetTotalWatchADCount();
			TestGame.Click(panel, "m_DoubleReward");
			Assert.Equal(coins + reward * 2, PlayerInfoMgr.playerCoins);
			Assert.Equal(ads + 1, TestGame.data.GetTotalWatchADCount());
			Assert.False(IsOpen(UIID.OfflinePanel));
		}

		[Fact]
		public void OfflineRewardIsCappedAtThreeMinutes()
		{
			BigInteger baseCoin = GameCtrl.S.GetBaseCoin();
			// 0 s and 179 s pay base × seconds. 180 s and 3600 s both pay base × 180, since
			// min(3600, 180) = 180.
			foreach (int seconds in new[] { 0, 179, 180, 3600 })
			{
				OfflinePanel panel = OpenOffline(seconds);
				BigInteger expected = baseCoin * Math.Min(seconds, 180);
				Assert.Equal("+" + StringHelper.FormatBigBonus(expected), TestGame.Field<Text>(panel, "m_RewardText").text);
			}
			UIMgr.S.ClosePanelAsUIID(UIID.OfflinePanel);
		}

		[Fact]
		public void StartAfterTimeAwayOpensOfflinePanelAndGuideOnlyOnFirstStart()
		{
			// A new folder with a unique name makes the first run a first start.
			string folder = Path.Combine(TestGame.dataPath, "host-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string first = TestGame.RunHost(folder, 5f);
			Assert.Contains("调用引导面板", first);
			Assert.DoesNotContain("OfflinePanel", first);

			string save = Path.Combine(folder, "GameData.json");
			// lastPlayTimeString in the save is rewritten to one hour ago, in Unix seconds.
			long away = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600;
			string json = Regex.Replace(File.ReadAllText(save), "\"lastPlayTimeString\":\"\\d+\"", "\"lastPlayTimeString\":\"" + away + "\"");
			File.WriteAllText(save, json);

			// On the second run the reward and double-reward texts of the offline panel start with
			// "+", and the first run's guide text is absent.
			string second = TestGame.RunHost(folder, 1f);
			Assert.Matches("OfflinePanel[^:\n]*/RewardText: \\+", second);
			Assert.Matches("OfflinePanel[^:\n]*/DoubleReward/Text: \\+", second);
			Assert.DoesNotContain("调用引导面板", second);
		}

		[Fact]
		public void TopTipsOpenOnFirstAdAndCloseAfterFiveSeconds()
		{
			// The test first waits up to 6 s for any tips panel already open to close.
			Assert.True(TestGame.RunUntil(() => !IsOpen(UIID.TopTipsPanel), 6f));
			NewGamingPanel gaming = TestGame.Panel<NewGamingPanel>(UIID.GamingPanel);
			Image redPoint = TestGame.Field<Image>(gaming, "m_RedPoint");
			int ads = TestGame.data.GetTotalWatchADCount();
			// No ad watched yet, the red point not shown.
			TestGame.data.m_TotalWatchADCount = 0;
			redPoint.gameObject.SetActive(false);

			// With the count at zero, this click opens the tips and shows the red point. The tips
			// are still open at 4.8 s and gone by 5.2 s.
			TestGame.Click(gaming, "m_BtnAddShooter");
			Assert.True(IsOpen(UIID.TopTipsPanel));
			Assert.True(redPoint.gameObject.activeSelf);
			EngineLoop.Run(4.8f);
			Assert.True(IsOpen(UIID.TopTipsPanel));
			EngineLoop.Run(0.4f);
			Assert.False(IsOpen(UIID.TopTipsPanel));

			// A later ad no longer opens the tips.
			redPoint.gameObject.SetActive(false);
			TestGame.Click(gaming, "m_BtnAddShooter");
			Assert.False(IsOpen(UIID.TopTipsPanel));
			// Adds back the count saved before zeroing, on top of whatever the clicks counted.
			TestGame.data.m_TotalWatchADCount += ads;
		}

		[Fact]
		public void GuidePointsAtTheTabAndEndsOnItsClick()
		{
			// The first start opened the guide over the gaming panel's guide button.
			NewGamingPanel gaming = TestGame.Panel<NewGamingPanel>(UIID.GamingPanel);
			Button tab = TestGame.Field<Button>(gaming, "m_GuideBtn");
			Assert.True(TestGame.data.GetIsOnlockGuide() > 0);
			if (!IsOpen(UIID.MyGuidePanel))
			{
				// Already ended by an earlier click: show it again as the gaming panel does.
				GuideShowControl.S.ShowGuideByButton(tab.rectTransform(), -1);
			}
			MyGuidePanel guide = UIMgr.S.FindPanel(UIID.MyGuidePanel) as MyGuidePanel;
			Vector3 tabPos = tab.transform.localPosition;
			// The tab is moved by (120, -80) to check that the pointer follows it to the tab's
			// world position within a frame. The tab is then moved back.
			tab.transform.localPosition = tabPos + new Vector3(120, -80, 0);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.Equal(tab.transform.position, TestGame.Field<Transform>(guide, "m_Pointer").position);
			tab.transform.localPosition = tabPos;

			// Clicking the tab closes the guide.
			tab.onClick.Invoke();
			Assert.False(IsOpen(UIID.MyGuidePanel));
		}

		[Fact]
		public void PostedMessageShowsInPopupAndRunsItsCallbacks()
		{
			int clicked = 0;
			int closed = 0;
			// This builder chain posts a message with a click callback and a close callback. With
			// these arguments the popup shows the text, hides the image and places the button at y
			// = -200.
			MessageCell.Builder("Field cleared", "", () => clicked++).UpdateItemPostionInfo().OnMsgPanelClosed(() => closed++).PostMsg();
			PopupPanel popup = UIMgr.S.FindPanel(UIID.PopupPanel) as PopupPanel;
			Assert.Equal("Field cleared", TestGame.Field<Text>(popup, "m_Text").text);
			Assert.False(TestGame.Field<Image>(popup, "m_Image").gameObject.activeSelf);
			Assert.Equal(-200f, TestGame.Field<Button>(popup, "m_Button").transform.localPosition.y);

			// One click runs both callbacks once and closes the popup.
			TestGame.Click(popup, "m_Button");
			Assert.Equal(1, clicked);
			Assert.Equal(1, closed);
			Assert.False(IsOpen(UIID.PopupPanel));
		}

		[Fact]
		public void FloatingTextsShowAndGoAway()
		{
			// Both routes put their text on the same floating message panel.
			FloatMessage.S.ShowMsg("Ads is Not Ready.");
			UIUtils.ShowFloatingMsg("+100");
			FloatMessagePanel panel = UIMgr.S.FindPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
			// Only active Text children are searched, and null comes back when none has the given
			// text.
			Func<string, Text> find = s => Children<Text>(panel.transform).Find(t => t.text == s);
			Text msg = find("Ads is Not Ready.");
			Assert.NotNull(msg);
			Assert.NotNull(find("+100"));

			// After 0.75 s the message has risen but is still below 150. By 1.75 s neither text is
			// found any longer.
			EngineLoop.Run(0.75f);
			Assert.True(msg.transform.localPosition.y > 0 && msg.transform.localPosition.y < 150);
			EngineLoop.Run(1f);
			Assert.Null(find("Ads is Not Ready."));
			Assert.Null(find("+100"));
		}
	}
}
