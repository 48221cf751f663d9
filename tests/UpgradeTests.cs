/*
 * Drives the booted game's upgrade items, skill buttons, weapon slots and bonus button through
 * their click handlers, then checks levels, coins, watched-ad counts and view state. All tests
 * share the one game booted by TestGame, so they set exact balances with SetCoins. In finally
 * blocks they restore what would leak into later tests, such as the ad SDK object, the automatic
 * fire unlock and the skill 003 time. Ad readiness is switched by creating or destroying the
 * Chartboost object. Timed checks step the engine loop through RunUntil, each with an upper bound
 * in seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ChartboostSDK;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class UpgradeTests
	{
		public UpgradeTests()
		{
			TestGame.Boot();
		}

		/// <summary>
		/// Looked up on each use, so a test reads whatever panel is open under the gaming id; the
		/// as cast gives null when none or another panel type is found.
		/// </summary>
		private static NewGamingPanel Gaming
		{
			get { return TestGame.Panel<NewGamingPanel>(UIID.GamingPanel); }
		}

		/// <summary>
		/// Reads the named field as a Component, so it works for any button or view field, and
		/// returns its game object for activeSelf checks. An unknown field name throws
		/// MissingFieldException from TestGame.Field.
		/// </summary>
		private static GameObject Child(Component owner, string buttonField)
		{
			return TestGame.Field<Component>(owner, buttonField).gameObject;
		}

		/// <summary>The rewarded unit is ready only while the ad SDK object lives; removing it leaves the unit not loaded.</summary>
		private static void SetAdReady(bool ready)
		{
			// Making it ready adds the SDK object and preloads the unit. Making it not ready
			// destroys the object and steps one frame, because Unity's Destroy takes effect at the
			// end of the frame; only then does the readiness assert see the change.
			if (ready)
			{
				new GameObject("ChartBoostObject").AddComponent<Chartboost>();
				AdsMgr.S.GetAdInterface("Reward0").PreLoadAd();
			}
			else
			{
				UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<Chartboost>().gameObject);
				EngineLoop.Step(EngineLoop.frameTime);
			}
			Assert.Equal(ready, AdsMgr.S.GetAdInterface("Reward0").isAdReady);
		}

		/// <summary>
		/// Scans only the float message panel's direct children for an active one whose Text equals
		/// msg exactly. No open panel, or no matching active child, gives false.
		/// </summary>
		private static bool MessageShown(string msg)
		{
			AbstractPanel panel = UIMgr.S.FindPanel(EngineUI.FloatMessagePanel);
			for (int i = 0; panel != null && i < panel.transform.childCount; i++)
			{
				Text text = panel.transform.GetChild(i).GetComponent<Text>();
				if (panel.transform.GetChild(i).gameObject.activeSelf && text != null && text.text == msg)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sets an exact balance using AddCoins alone: subtract the current coins to reach zero,
		/// then add the target. Example: with 700 coins, SetCoins(10) adds -700, then 10.
		/// </summary>
		private static void SetCoins(BigInteger coins)
		{
			PlayerInfoMgr.AddCoins(-PlayerInfoMgr.playerCoins);
			PlayerInfoMgr.AddCoins(coins);
		}

		[Fact]
		public void GrassValueUpgradePaysTheRowCostAndRaisesTheLevel()
		{
			GrassValueItem item = TestGame.Field<GrassValueItem>(Gaming, "m_GrassValueItem");
			int lv = TestGame.data.grassvalueData.GrassValueLv;
			// The cost is read at the current level, which is the price of the next upgrade.
			BigInteger cost = new BigInteger(TDValueTable.GetData(lv).cost);
			BigInteger baseCoin = GameCtrl.S.GetBaseCoin();
			// Five coins over the cost, so a correct payment leaves exactly 5, as checked below.
			SetCoins(cost + 5);

			TestGame.Click(item, "UpgradeBtn");

			Assert.Equal(lv + 1, TestGame.data.grassvalueData.GrassValueLv);
			Assert.Equal(new BigInteger(5), PlayerInfoMgr.playerCoins);
			Assert.Equal("Lv:" + (lv + 1), item.LvText.text);
			Assert.True(GameCtrl.S.GetBaseCoin() > baseCoin);
		}

		[Fact]
		public void UpgradesAreRefusedWhenCoinsAreShortAndNoAdIsReady()
		{
			NewGamingPanel panel = Gaming;
			MonoBehaviour[] items = { TestGame.Field<GrassValueItem>(panel, "m_GrassValueItem"), TestGame.Field<FireAutomaticItem>(panel, "m_FireAutoItem"), TestGame.Field<FireManualItem>(panel, "m_FireManualItem") };
			GameData data = TestGame.data;
			int[] levels = { data.grassvalueData.GrassValueLv, data.fireAutomaticData.FireAutoLv, data.fireManualData.FireManLv };
			// No ad and only ten coins, assumed below each item's cost. Each click must then be
			// refused, disable the button and show no free-ad offer.
			SetAdReady(false);
			SetCoins(10);
			try
			{
				foreach (MonoBehaviour item in items)
				{
					TestGame.Click(item, "UpgradeBtn");
					Assert.False(TestGame.Field<Button>(item, "UpgradeBtn").interactable);
					Assert.False(Child(item, "m_FreeAdReward").activeSelf);
				}
			}
			finally
			{
				// Restored in finally, so a failed assert does not leave later tests without a
				// ready ad.
				SetAdReady(true);
			}
			// Unchanged levels and an unchanged balance of 10 prove the refused clicks charged
			// nothing.
			Assert.Equal(new[] { data.grassvalueData.GrassValueLv, data.fireAutomaticData.FireAutoLv, data.fireManualData.FireManLv }, levels);
			Assert.Equal(new BigInteger(10), PlayerInfoMgr.playerCoins);
			// Coins that cover the cost turn the buttons back on.
			PlayerInfoMgr.AddCoins(new BigInteger(100000));
			Assert.All(items, item => Assert.True(TestGame.Field<Button>(item, "UpgradeBtn").interactable));
		}

		[Fact]
		public void ShortOfCoinsTheFreeAdOfferGrantsALevel()
		{
			NewGamingPanel panel = Gaming;
			GrassValueItem item = TestGame.Field<GrassValueItem>(panel, "m_GrassValueItem");
			GameData data = TestGame.data;
			// Makes sure automatic fire is unlocked by buying its first level at exactly its cost.
			// The finally block puts IsUnlock back, but the level bought stays.
			bool wasUnlocked = data.fireAutomaticData.IsUnlock;
			if (!wasUnlocked)
			{
				SetCoins(new BigInteger(TDAutoStrengthTable.GetData(data.fireAutomaticData.FireAutoLv).cost));
				TestGame.Click(TestGame.Field<FireAutomaticItem>(panel, "m_FireAutoItem"), "UpgradeBtn");
			}
			try
			{
				// With zero coins, every tap below is refused.
				SetCoins(0);
				// The offer is drawn at random on each refused tap.
				for (int i = 0; i < 40 && !item.m_FreeAdReward.gameObject.activeSelf; i++)
				{
					TestGame.Click(item, "UpgradeBtn");
				}
				// Fails if forty refused taps never drew the offer.
				Assert.True(item.m_FreeAdReward.gameObject.activeSelf);
				int lv = data.grassvalueData.GrassValueLv;
				int watched = data.GetWatchCont();

				// Taking the offer grants one level and counts one watched ad. Coins stay at zero
				// and the offer button stays interactable.
				TestGame.Click(item, "m_FreeAdReward");

				Assert.Equal(lv + 1, data.grassvalueData.GrassValueLv);
				Assert.Equal(watched + 1, data.GetWatchCont());
				Assert.Equal(new BigInteger(0), PlayerInfoMgr.playerCoins);
				Assert.True(item.m_FreeAdReward.interactable);
			}
			finally
			{
				// Automatic fire would spend the shots that others count on.
				data.fireAutomaticData.IsUnlock = wasUnlocked;
			}
		}

		[Fact]
		public void FireUpgradesPayTheirCostAndTheFirstLevelUnlocks()
		{
			NewGamingPanel panel = Gaming;
			GameData data = TestGame.data;
			int unlocks = 0;
			// One handler counts both unlock events. It is unregistered for both ids in finally,
			// so later events no longer raise this closed-over counter.
			OnEvent count = (key, param) => unlocks++;
			TSingleton<EventSystem>.S.Register(EventID.OnFireAutoUnlock, count);
			TSingleton<EventSystem>.S.Register(EventID.OnFireManualUnlock, count);
			bool autoWasUnlocked = data.fireAutomaticData.IsUnlock;
			bool manWasUnlocked = data.fireManualData.IsUnlock;
			try
			{
				FireAutomaticItem auto = TestGame.Field<FireAutomaticItem>(panel, "m_FireAutoItem");
				int autoLv = data.fireAutomaticData.FireAutoLv;
				// Exact price of the next two automatic levels, current then next, so both clicks
				// succeed and leave zero coins. Example: costs 100 and 150 give 250, which is 0
				// after two clicks.
				BigInteger autoCost = new BigInteger(TDAutoStrengthTable.GetData(autoLv).cost) + new BigInteger(TDAutoStrengthTable.GetData(autoLv + 1).cost);
				SetCoins(autoCost);
				TestGame.Click(auto, "UpgradeBtn");
				TestGame.Click(auto, "UpgradeBtn");
				Assert.Equal(autoLv + 2, data.fireAutomaticData.FireAutoLv);
				Assert.True(data.fireAutomaticData.IsUnlock);
				Assert.Equal("Lv:" + (autoLv + 2), auto.LvText.text);
				Assert.Equal(new BigInteger(0), PlayerInfoMgr.playerCoins);

				// A shot too weak for a layer points at the tap power upgrade; buying it hides the hint.
				GameCtrl.S.TipToLevelUp2Atr();
				Assert.True(panel.TapPowerTips.gameObject.activeSelf);
				FireManualItem man = TestGame.Field<FireManualItem>(panel, "m_FireManualItem");
				int manLv = data.fireManualData.FireManLv;
				// Exactly the manual cost, so the single purchase leaves zero coins.
				SetCoins(new BigInteger(TDManualStrengthTable.GetData(manLv).cost));
				TestGame.Click(man, "UpgradeBtn");
				Assert.Equal(manLv + 1, data.fireManualData.FireManLv);
				Assert.True(data.fireManualData.IsUnlock);
				Assert.False(panel.TapPowerTips.gameObject.activeSelf);
				Assert.Equal(new BigInteger(0), PlayerInfoMgr.playerCoins);

				// The unlock event goes out once, with the first level bought.
				Assert.Equal((autoWasUnlocked ? 0 : 1) + (manWasUnlocked ? 0 : 1), unlocks);
			}
			finally
			{
				TSingleton<EventSystem>.S.UnRegister(EventID.OnFireAutoUnlock, count);
				TSingleton<EventSystem>.S.UnRegister(EventID.OnFireManualUnlock, count);
				data.fireAutomaticData.IsUnlock = autoWasUnlocked;
			}
		}

		/// <summary>
		/// Clicks a skill button and checks that its running flag became 1, that the total ad count
		/// rose by one unless free, and that the button hid itself. Callers pass free when the
		/// skill's tap count is still zero, i.e. for its first tap.
		/// </summary>
		private static void TapSkill(NewGamingPanel panel, string button, Func<int> running, bool free)
		{
			int watched = TestGame.data.GetTotalWatchADCount();
			TestGame.Click(panel, button);
			Assert.Equal(1, running());
			Assert.Equal(watched + (free ? 0 : 1), TestGame.data.GetTotalWatchADCount());
			Assert.False(Child(panel, button).activeSelf);
		}

		[Fact]
		public void SkillsAreFreeOnceThenRunAfterAnAdForTheirTime()
		{
			NewGamingPanel panel = Gaming;
			GameData data = TestGame.data;
			// Waits up to 16 s for any skill left running by earlier tests, so both skills below
			// start fresh.
			Assert.True(TestGame.RunUntil(() => !GameCtrl.S.SkillExcute, 16f));
			TapSkill(panel, "m_BtnSkill001", () => GameCtrl.S.Skill1, data.GetSkill001TapTimes() == 0);
			TapSkill(panel, "m_BtnSkill002", () => GameCtrl.S.Skill2, data.GetSkill002TapTimes() == 0);
			Assert.True(GameCtrl.S.SkillExcute);
			// With grass on the field, one frame after the skill starts the shooter must have cuts
			// in flight.
			if (GameCtrl.S.GrassRoot.transform.childCount > 0)
			{
				EngineLoop.Step(EngineLoop.frameTime);
				Assert.NotEmpty(TestGame.Field<List<cut>>(GameCtrl.S.MainShooter, "m_Flying"));
			}
			float start = Time.time;
			// A tap while the skill runs is ignored.
			int watched = data.GetTotalWatchADCount();
			TestGame.Click(panel, "m_BtnSkill001");
			Assert.Equal(watched, data.GetTotalWatchADCount());

			Assert.True(TestGame.RunUntil(() => GameCtrl.S.Skill1 == 0, 11f));
			// Skill 1 must have run at least its entry in the cooldown list, less 0.1 s of frame
			// slack, while skill 2 is still running.
			Assert.True(Time.time - start >= GameCtrl.S.SkillCDList[0] - 0.1f);
			Assert.Equal(1, GameCtrl.S.Skill2);
			// The second tap on skill 1 is not free, so it must count one ad.
			TapSkill(panel, "m_BtnSkill001", () => GameCtrl.S.Skill1, false);
			Assert.True(TestGame.RunUntil(() => GameCtrl.S.Skill2 == 0, 6f));
			Assert.True(Time.time - start >= GameCtrl.S.SkillCDList[1] - 0.1f);
			Assert.True(TestGame.RunUntil(() => !GameCtrl.S.SkillExcute, 11f));
		}

		[Fact]
		public void SkillAdsAreRefusedWhenNoAdIsReady()
		{
			NewGamingPanel panel = Gaming;
			GameData data = TestGame.data;
			// Waits out skill 1, then spends its free first tap if still unused, so the tap below
			// would need an ad.
			Assert.True(TestGame.RunUntil(() => GameCtrl.S.Skill1 == 0, 11f));
			if (data.GetSkill001TapTimes() == 0)
			{
				TestGame.Click(panel, "m_BtnSkill001");
				Assert.True(TestGame.RunUntil(() => GameCtrl.S.Skill1 == 0, 11f));
			}
			int watched = data.GetTotalWatchADCount();
			SetAdReady(false);
			try
			{
				TestGame.Click(panel, "m_BtnSkill001");
				// Without an ad the skill stays off, the float message shows the ad text, and no
				// ad is counted.
				Assert.Equal(0, GameCtrl.S.Skill1);
				Assert.True(MessageShown("Ads is Not Ready."));
			}
			finally
			{
				SetAdReady(true);
			}
			Assert.Equal(watched, data.GetTotalWatchADCount());
		}

		[Fact]
		public void Skill003BoostAddsTimeUpToTheCapCountsDownAndIsSaved()
		{
			NewGamingPanel panel = Gaming;
			GameData data = TestGame.data;
			// The first tap on skill 003 is free and adds 180 s, clamped at 1800. Example: 1700 s
			// left gives 1800, not 1880.
			if (data.GetSkill003TapTimes() == 0)
			{
				int watchedFree = data.GetTotalWatchADCount();
				float before = data.GetSkill003DurTime();
				TestGame.Click(panel, "m_BtnSkill003");
				Assert.Equal(Math.Min(before + 180, 1800), data.GetSkill003DurTime());
				Assert.Equal(watchedFree, data.GetTotalWatchADCount());
				Assert.False(Child(panel, "m_BtnSkill003").activeSelf);
			}
			// Starts from 1500 s left, as saved, so two ads reach the cap.
			data.SaveSkill003DurTime(1500);
			TestGame.Click(panel, "Btn_Skill003B");
			Skill003Panel boost = TestGame.Panel<Skill003Panel>(UIID.Skill003Panel);
			Assert.NotNull(boost);
			try
			{
				int watched = data.GetTotalWatchADCount();
				TestGame.Click(boost, "m_BtnSkill003");
				// Each ad adds 180 s: 1500 + 180 = 1680. The next would be 1860 and is held at the
				// cap of 1800.
				Assert.Equal(1680f, data.GetSkill003DurTime());
				Assert.Equal(watched + 1, data.GetTotalWatchADCount());
				TestGame.Click(boost, "m_BtnSkill003");
				Assert.Equal(1800f, data.GetSkill003DurTime());

				// The boost doubles the pay of cut grass.
				BigInteger coins = PlayerInfoMgr.playerCoins;
				GameCtrl.S.AddCoin(1, null);
				Assert.Equal(coins + GameCtrl.S.GetBaseCoin() * 2, PlayerInfoMgr.playerCoins);

				// After 2.5 s of loop, the time left has dropped by about two seconds and shows as
				// minutes and seconds. For example, 1797 s reads 29:57, so the label starts with
				// 29:5.
				EngineLoop.Run(2.5f);
				float left = data.GetSkill003DurTime();
				Assert.True(left <= 1798 && left >= 1796, left.ToString());
				Assert.StartsWith("29:5", TestGame.Field<Text>(boost, "m_Skill003TimesText").text);
				TestGame.Click(boost, "m_BtnBGBack");
				Assert.Null(TestGame.Panel<Skill003Panel>(UIID.Skill003Panel));
				// Closing the boost panel keeps the countdown running and shows the mini button on
				// the gaming panel; the time is still lower after another 1.5 s.
				Assert.True(TestGame.Field<Component>(panel, "Skill003B").gameObject.activeSelf);
				EngineLoop.Run(1.5f);
				Assert.True(data.GetSkill003DurTime() < left);
			}
			finally
			{
				// Closed in finally too, in case an assert failed while it was open.
				UIMgr.S.ClosePanelAsUIID(UIID.Skill003Panel);
				// The doubled pay would change what others count.
				data.SaveSkill003DurTime(0);
				// Refreshes the panel against the zeroed time; the plain one-base-coin payout
				// checked below confirms the boost is off.
				panel.CheckSkill003DurTime();
			}
			BigInteger plain = PlayerInfoMgr.playerCoins;
			GameCtrl.S.AddCoin(1, null);
			Assert.Equal(plain + GameCtrl.S.GetBaseCoin(), PlayerInfoMgr.playerCoins);
		}

		[Fact]
		public void WeaponUnlockedByAdCountIsUsedByTheShooter()
		{
			NewGamingPanel panel = Gaming;
			GameData data = TestGame.data;
			WeaponItemBtn[] slots = TestGame.Field<WeaponItemBtn[]>(panel, "m_WeaponItemBtns");
			// The first ad-count weapon that the ads watched have not reached yet, else the last.
			int id = 1;
			// Example: with 3 ads watched and aDNum of 2 and 5 for ids 1 and 2, id stops at 2. Id
			// never passes 5, so the last weapon is used when all are reached.
			while (id < 5 && data.GetTotalWatchADCount() >= TDWeaponTable.GetData(id).aDNum)
			{
				id++;
			}
			WeaponItemBtn slot = slots[id];
			int need = TDWeaponTable.GetData(id).aDNum;
			// Each added ad must update the slot's progress text, and the weapon must unlock
			// exactly when the count reaches need.
			while (data.GetWeaponDataList()[id].GetIsOnlock() == 0)
			{
				data.AddTotalWatchADCount();
				Assert.Equal(data.GetTotalWatchADCount() + "/" + need, slot.m_ADNumText.text);
				Assert.Equal(data.GetTotalWatchADCount() >= need, data.GetWeaponDataList()[id].GetIsOnlock() != 0);
			}
			Assert.False(slot.IconUnlock.gameObject.activeSelf);
			int previous = data.GetWeaponId();
			// If the target weapon is already in use, slot 0 is equipped first, so there is a
			// different previous weapon to switch from and back to.
			if (previous == id)
			{
				TestGame.Click(slots[0], "m_UseBtn");
				previous = 0;
			}
			// One frame runs before the slot's use button is checked.
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.True(slot.m_UseBtn.gameObject.activeSelf);

			TestGame.Click(slot, "m_UseBtn");

			Assert.Equal(id, data.GetWeaponId());
			Assert.True(slot.BtnList[0].gameObject.activeSelf);
			Assert.False(slot.m_UseBtn.gameObject.activeSelf);
			Transform guns = TestGame.Field<Transform>(GameCtrl.S.MainShooter, "m_Weapons");
			Assert.True(guns.GetChild(id).gameObject.activeSelf);
			Assert.False(guns.GetChild(previous).gameObject.activeSelf);
			// The shooter's power rate must equal the table value parsed with invariant culture,
			// compared to three decimal places.
			Assert.Equal(float.Parse(TDWeaponTable.GetData(id).value, CultureInfo.InvariantCulture), TestGame.Field<float>(GameCtrl.S.MainShooter, "m_PowerRate"), 3);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.True(slots[previous].m_UseBtn.gameObject.activeSelf);

			// Switching back restores the previous weapon id and its gun model.
			TestGame.Click(slots[previous], "m_UseBtn");
			Assert.Equal(previous, data.GetWeaponId());
			Assert.True(guns.GetChild(previous).gameObject.activeSelf);
		}

		[Fact]
		public void BonusShowsAHundredTimesTheBaseCoinAndPaysItAfterTheAd()
		{
			NewGamingPanel panel = Gaming;
			GameObject bonus = Child(panel, "m_BonusButton");
			// The bonus button appears by itself; up to 76 s of loop are allowed for that.
			Assert.True(TestGame.RunUntil(() => bonus.activeSelf, 76f));
			// The expected pay is 100 times the base coin; for example, a base coin of 40 gives
			// 4000, shown in bonus format.
			BigInteger pay = GameCtrl.S.GetBaseCoin() * 100;
			Assert.Equal(StringHelper.FormatBigBonus(pay), TestGame.Field<Text>(panel, "m_BonusGetLabel").text);
			BigInteger coins = PlayerInfoMgr.playerCoins;
			int watched = TestGame.data.GetTotalWatchADCount();

			TestGame.Click(panel, "m_BonusButton");

			Assert.Equal(coins + pay, PlayerInfoMgr.playerCoins);
			Assert.Equal(watched + 1, TestGame.data.GetTotalWatchADCount());
			Assert.False(bonus.activeSelf);
		}

		[Fact]
		public void NoBonusIsOfferedWhileNoAdIsReady()
		{
			GameObject bonus = Child(Gaming, "m_BonusButton");
			// First waits up to 21 s for any shown bonus to go away. Then, with no ad ready, a
			// full 76 s of loop must pass without the bonus appearing.
			Assert.True(TestGame.RunUntil(() => !bonus.activeSelf, 21f));
			SetAdReady(false);
			try
			{
				Assert.False(TestGame.RunUntil(() => bonus.activeSelf, 76f));
			}
			finally
			{
				SetAdReady(true);
			}
		}
	}
}
