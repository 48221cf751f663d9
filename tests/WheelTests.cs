/*
 * Exercises the wheel: a spin after an ad, the weighted pick with a per-row reward cap, the
 * two-hour countdown after the last free spin, and prize amounts read from the table. It also
 * covers the reward panel's claim and double claim. The tests share the booted game's wheel data,
 * so most start by ending any running countdown and resetting chances through the game's own
 * calls. Ad availability is switched by caching the Chartboost rewarded video for the Reward0
 * unit's location, or by removing that location from the SDK's private static set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ChartboostSDK;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class WheelTests
	{
		public WheelTests()
		{
			TestGame.Boot();
		}

		private static WheelData wheel
		{
			get { return TestGame.data.wheelData; }
		}

		/// <summary>Ends a running wheel countdown through the game's own countdown.</summary>
		private static void EndCountdown()
		{
			// A timeCount of zero or more means a countdown is running. Restarting it at 1 s and
			// stepping for up to 3 s lets it fall below zero.
			if (wheel.timeCount >= 0)
			{
				TMonoSingleton<WheelMgr>.S.StartTimeCountDown(1);
				Assert.True(TestGame.RunUntil(() => wheel.timeCount < 0, 3f));
			}
		}

		private static WheelPanel OpenWheel()
		{
			// Opens the wheel from the gaming panel's button and steps one frame before returning
			// the panel.
			TestGame.Click(TestGame.Panel<NewGamingPanel>(UIID.GamingPanel), "m_BtnWheel");
			WheelPanel panel = TestGame.Panel<WheelPanel>(UIID.WheelPanel);
			Assert.NotNull(panel);
			EngineLoop.Step(EngineLoop.frameTime);
			return panel;
		}

		private static void CloseWheel(WheelPanel panel)
		{
			TestGame.Click(panel, "m_BtnClose");
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<WheelPanel>(UIID.WheelPanel) == null, 1f));
		}

		/// <summary>
		/// A snapshot of each row's rewardCount, keyed by row id; comparing snapshots from before
		/// and after a spin shows which row was picked.
		/// </summary>
		private static Dictionary<int, int> PickCounts()
		{
			Dictionary<int, int> counts = new Dictionary<int, int>();
			foreach (TDWheel row in TDWheelTable.dataList)
			{
				counts[row.id] = wheel.GetWheelWeightData(row.id).rewardCount;
			}
			return counts;
		}

		/// <summary>Opens the reward panel as a coin prize of the wheel row does.</summary>
		private static RewardPanel OpenPrize(int rowId)
		{
			TDWheel row = TDWheelTable.GetData(rowId);
			// Calls the handler named by the row, with the row, then returns whatever reward panel
			// is open, or null.
			TSingleton<HandlerMgr>.S.GetHandlerByName(row.handlerName).handler(row);
			return TestGame.Panel<RewardPanel>(UIID.RewardPanel);
		}

		private static void SetRewardedAdCached(bool cached)
		{
			// The location is built from the unit id of the Reward0 entry in the SDK config.
			CBLocation location = CBLocation.locationFromName(SDKConfig.S.adUnits.Find(unit => unit.name == "Reward0").unitID);
			if (cached)
			{
				Chartboost.cacheRewardedVideo(location);
				return;
			}
			FieldInfo field = typeof(Chartboost).GetField("s_CachedRewardedVideos", BindingFlags.NonPublic | BindingFlags.Static);
			((HashSet<CBLocation>)field.GetValue(null)).Remove(location);
		}

		[Fact]
		public void WheelSpinAfterAnAdPaysThePickedRowThroughTheRewardPanel()
		{
			EndCountdown();
			// Ending the countdown and resetting chances makes the panel start at FREE(3/3).
			wheel.ResetChance();
			WheelPanel panel = OpenWheel();
			Transform slots = TestGame.Field<Transform>(panel, "m_WheelParent");
			Assert.Equal(8, slots.childCount);
			for (int i = 0; i < 8; i++)
			{
				// Each of the 8 slots must show its row's amount, formatted as money, and have an
				// icon sprite.
				string amount = StringHelper.FormatBigMoney(new BigInteger(TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(i)));
				WheelObjBase slot = slots.GetChild(i).GetComponent<WheelObjBase>();
				Assert.Equal(amount, TestGame.Field<Text>(slot, "m_TxtDes").text);
				Assert.NotNull(TestGame.Field<Image>(slot, "m_ImgIcon").sprite);
			}
			Assert.Equal("FREE(3/3)", TestGame.Field<Text>(panel, "m_SpinCountText").text);
			Assert.True(TestGame.Field<Button>(panel, "m_BtnDraw").interactable);

			Dictionary<int, int> before = PickCounts();
			int watched = TestGame.data.GetTotalWatchADCount();
			TestGame.Click(panel, "m_BtnDraw");
			// After the draw, one ad is counted, the label drops to FREE(2/3), and closing is
			// locked while the wheel turns.
			Assert.Equal(1, wheel.chance);
			Assert.Equal(watched + 1, TestGame.data.GetTotalWatchADCount());
			Assert.Equal("FREE(2/3)", TestGame.Field<Text>(panel, "m_SpinCountText").text);
			Assert.False(TestGame.Field<Button>(panel, "m_BtnClose").interactable);

			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) != null, 6f), "no prize after the spin");
			Dictionary<int, int> after = PickCounts();
			// The picked row is the one whose rewardCount rose by exactly one across the spin;
			// picked stays -1 if none did.
			int picked = -1;
			foreach (int id in before.Keys)
			{
				if (after[id] == before[id] + 1)
				{
					picked = id;
				}
			}
			Assert.True(picked >= 0);
			float z = slots.GetChild(picked).eulerAngles.z;
			// Brings the slot's z angle into 0..360 even when it is negative; for example, -0.2
			// gives 359.8. A stop within half a degree of zero then passes on either side.
			float off = ((z % 360f) + 360f) % 360f;
			Assert.True(off < 0.5f || off > 359.5f, "row " + picked + " stopped at " + z);

			RewardPanel reward = TestGame.Panel<RewardPanel>(UIID.RewardPanel);
			BigInteger prize = new BigInteger(TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(picked));
			Assert.Equal("+" + StringHelper.FormatBigMoney(prize) + " Coins", TestGame.Field<Text>(reward, "m_TxtReward").text);
			BigInteger coins = PlayerInfoMgr.playerCoins;
			TestGame.Click(reward, "m_BtnClaim");
			Assert.Equal((coins + prize).ToString(), PlayerInfoMgr.playerCoins.ToString());
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) == null, 1f));
			CloseWheel(panel);
		}

		[Fact]
		public void WheelPickFollowsTheWeightsAndACappedRowIsNotPickedAgain()
		{
			WheelMgr mgr = TMonoSingleton<WheelMgr>.S;
			TDWheel capped = TDWheelTable.GetData(7);
			// Row 7's table cap is one reward. The loop draws until row 7 has been paid once, for
			// at most 2000 draws.
			Assert.Equal(1, capped.rewardCount);
			for (int i = 0; i < 2000 && wheel.GetWheelWeightData(7).rewardCount < 1; i++)
			{
				mgr.GetRandamRewardId();
			}
			Assert.Equal(1, wheel.GetWheelWeightData(7).rewardCount);

			// The weight total leaves out row 7, because the capped row must no longer be drawn.
			int total = 0;
			foreach (TDWheel row in TDWheelTable.dataList)
			{
				total += row.id == 7 ? 0 : row.weight;
			}
			int spins = wheel.totalWheelCount;
			int[] hits = new int[8];
			for (int i = 0; i < 4000; i++)
			{
				hits[mgr.GetRandamRewardId()]++;
			}
			Assert.Equal(spins + 4000, wheel.totalWheelCount);
			Assert.Equal(0, hits[7]);
			Assert.Equal(1, wheel.GetWheelWeightData(7).rewardCount);
			for (int id = 0; id < 7; id++)
			{
				// Each uncapped row must land within 25% of its share. Example: weight 20 out of a
				// total of 100 expects 800 of 4000 draws, accepting 600 to 1000.
				float expected = 4000f * TDWheelTable.GetData(id).weight / total;
				Assert.InRange(hits[id], expected * 0.75f, expected * 1.25f);
			}
		}

		[Fact]
		public void ThirdSpinStartsTheTwoHourCountdownThatTicksThenFreesTheWheel()
		{
			EndCountdown();
			wheel.ResetChance();
			// From a reset, AddChance(2) leaves FREE(1/3), so the draw below uses the last free
			// spin.
			Assert.True(wheel.AddChance(2));
			WheelPanel panel = OpenWheel();
			Assert.Equal("FREE(1/3)", TestGame.Field<Text>(panel, "m_SpinCountText").text);

			TestGame.Click(panel, "m_BtnDraw");
			Assert.Equal(0, wheel.chance);
			// The last spin starts a 7200 s countdown, shown as 02:00:00.
			Assert.Equal(7200, wheel.timeCount);
			Text time = TestGame.Field<Text>(panel, "m_TimeCount");
			Assert.True(time.gameObject.activeSelf);
			Assert.Equal("02:00:00", time.text);
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) != null, 6f));
			TestGame.Click(TestGame.Panel<RewardPanel>(UIID.RewardPanel), "m_BtnClaim");
			EngineLoop.Run(0.5f);
			// About 4 to 6 s of loop pass while the wheel stops and the prize is claimed. The
			// seconds shown are timeCount minus 7140; for example, 7195 reads 01:59:55.
			Assert.InRange(wheel.timeCount, 7200 - 6, 7200 - 4);
			Assert.Equal("01:59:" + (wheel.timeCount - 7140).ToString("D2"), time.text);
			Assert.False(TestGame.Field<Button>(panel, "m_BtnDraw").interactable);

			// Restarting the countdown at 2 s lets it end within the 3 s allowed; one more frame
			// shows the wheel free again with three spins.
			TMonoSingleton<WheelMgr>.S.StartTimeCountDown(2);
			Assert.True(TestGame.RunUntil(() => wheel.timeCount < 0, 3f));
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.False(time.gameObject.activeSelf);
			Assert.Equal("FREE(3/3)", TestGame.Field<Text>(panel, "m_SpinCountText").text);
			Assert.True(TestGame.Field<Button>(panel, "m_BtnDraw").interactable);
			CloseWheel(panel);
		}

		[Fact]
		public void PrizeAmountIsReadFromTheTableWhateverTheDecimalSeparator()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German culture uses a comma as the decimal separator, so this proves the table's 1.5
			// is parsed independently of the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// Row 2 holds 1.5: 50 × 1.5 = 75 base coins.
				Assert.Equal("1.5", TDWheelTable.GetData(2).amount);
				Assert.Equal((GameCtrl.S.GetBaseCoin() * 75).ToString(), TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(2));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Theory]
		[InlineData("2000", 3)]
		[InlineData("2001", 2)]
		public void RewardRateIsThreeUpTo2000CoinsAndTwoAbove(string prize, int rate)
		{
			// Opened directly, with the prize string as its argument. The double claim pays prize
			// times rate and closes the panel: 2000 × 3 = 6000, and 2001 × 2 = 4002.
			RewardPanel panel = (RewardPanel)UIMgr.S.OpenTopPanel(UIID.RewardPanel, null, prize);
			Assert.Equal("Claim x " + rate, TestGame.Field<Text>(panel, "m_TxtDouble").text);
			BigInteger coins = PlayerInfoMgr.playerCoins;
			TestGame.Click(panel, "m_BtnDouble");
			Assert.Equal((coins + new BigInteger(prize) * rate).ToString(), PlayerInfoMgr.playerCoins.ToString());
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) == null, 1f));
		}

		[Fact]
		public void RewardIsPaidOnceWhateverIsPressedAfterTheClaim()
		{
			RewardPanel panel = OpenPrize(3);
			BigInteger prize = new BigInteger(TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(3));
			BigInteger coins = PlayerInfoMgr.playerCoins;
			TestGame.Click(panel, "m_BtnClaim");
			TestGame.Click(panel, "m_BtnClose");
			TestGame.Click(panel, "m_BtnDouble");
			// After the claim, pressing close, double and Escape must add nothing more.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.Equal((coins + prize).ToString(), PlayerInfoMgr.playerCoins.ToString());
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) == null, 1f));

			panel = OpenPrize(3);
			coins = PlayerInfoMgr.playerCoins;
			// Escape alone on a fresh prize still pays it once.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.Equal((coins + prize).ToString(), PlayerInfoMgr.playerCoins.ToString());
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) == null, 1f));
		}

		[Fact]
		public void WithNoAdReadyTheWheelCannotDrawAndTheRewardHasNoDouble()
		{
			EndCountdown();
			SetRewardedAdCached(false);
			try
			{
				WheelPanel wheelPanel = OpenWheel();
				// Without a cached rewarded video, the draw button is off and the reward panel
				// hides its double button.
				Assert.False(TestGame.Field<Button>(wheelPanel, "m_BtnDraw").interactable);
				CloseWheel(wheelPanel);

				RewardPanel panel = OpenPrize(0);
				Assert.False(TestGame.Field<Button>(panel, "m_BtnDouble").gameObject.activeSelf);

				// Opened again once an ad is ready, it offers the double claim.
				SetRewardedAdCached(true);
				// Calling the handler again returns the same open panel, which now shows the
				// double button.
				Assert.Same(panel, OpenPrize(0));
				Assert.True(TestGame.Field<Button>(panel, "m_BtnDouble").gameObject.activeSelf);
				TestGame.Click(panel, "m_BtnClaim");
				Assert.True(TestGame.RunUntil(() => TestGame.Panel<RewardPanel>(UIID.RewardPanel) == null, 1f));
			}
			finally
			{
				SetRewardedAdCached(true);
			}
			// The finally block cached the video again, so the unit reads as ready for later
			// tests.
			Assert.True(AdsMgr.S.GetAdInterface("Reward0").isAdReady);
		}
	}
}
