/*
 * Drives the booted game through its world and panels to check play: the mower cutting grass, taps
 * spending shots, the chest after a cleared field, floor climbing and the rating prompt. Most
 * tests first call Resume, so whatever an earlier test left (an open chest, a running skill, an
 * open refill offer, a short shooter) does not disturb them. Expected coins come from the same
 * tables the game reads, through PlainCoin and BaseCoin, so the checks follow the table data
 * rather than fixed sums. Tests that change game data put it back in finally blocks.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class PlayTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so Boot runs before every test.
		/// </summary>
		public PlayTests()
		{
			TestGame.Boot();
		}

		/// <summary>
		/// Looked up afresh on each read rather than kept, so a panel reopened by the game is still
		/// found.
		/// </summary>
		private static NewGamingPanel Gaming
		{
			get { return TestGame.Panel<NewGamingPanel>(UIID.GamingPanel); }
		}

		/// <summary>
		/// Each child is one piece of grass, and that piece's own children are its layers, as the
		/// mower test counts them.
		/// </summary>
		private static Transform Grass
		{
			get { return GameCtrl.S.GrassRoot.transform; }
		}

		/// <summary>Coins for one grass layer, from the grass value row and the floor row, without the skin's profit.</summary>
		private static BigInteger PlainCoin()
		{
			// Both rows are chosen by current levels; the product is taken as BigInteger so large
			// table values do not overflow.
			return new BigInteger(TDValueTable.GetData(TestGame.data.grassvalueData.GrassValueLv).value)
				* new BigInteger(TDGroundTable.GetData(TestGame.data.GetGroundLv()).baseValue);
		}

		/// <summary>Coins for one grass layer: the plain coin times the profit of the skin in use (x1.0, 0.1 more a level).</summary>
		private static BigInteger BaseCoin()
		{
			SkinData skins = TestGame.data.skinData;
			// Profit is kept in tenths: level 10 gives (10 + 10) / 10 = x2. Multiplying before the
			// integer division keeps the fraction until the end, e.g. plain 7 at level 3 gives 7 *
			// 13 / 10 = 9.
			return PlainCoin() * (10 + skins.GetSkinLvlData(skins.usingId).lvl) / 10;
		}

		/// <summary>Brings the world back to play: chest claimed, skills over, shooter refilled and free.</summary>
		private static void Resume()
		{
			// One frame lets pending updates run before panels are looked up.
			EngineLoop.Step(EngineLoop.frameTime);
			BoxShowPanel box = TestGame.Panel<BoxShowPanel>(UIID.BoxShowPanel);
			// A chest left open by an earlier test is claimed, so play can go on.
			if (box != null)
			{
				Claim(box, "m_ClaimBtn");
			}
			// Up to 20 seconds of game time for a running skill to end; the result is not
			// asserted, so a longer skill does not fail the test here.
			TestGame.RunUntil(() => !GameCtrl.S.SkillExcute, 20f);
			ShooterPanel shooterPanel = TestGame.Panel<ShooterPanel>(UIID.ShooterPanel);
			if (shooterPanel != null)
			{
				// An open refill offer is declined; the shots are filled outright on the next line
				// instead.
				TestGame.Click(shooterPanel, "m_Refuse");
			}
			Gaming.AddShooterCountFull();
		}

		/// <summary>Waits for the chest to open, presses the claim button and waits for the panel to close.</summary>
		private static void Claim(BoxShowPanel box, string button)
		{
			// The claim is clicked only once the gold reward shows, within 3 seconds.
			Assert.True(TestGame.RunUntil(() => TestGame.Field<GameObject>(box, "m_GoldReward").activeSelf, 3f));
			TestGame.Click(box, button);
			// The panel must then close within 5 seconds.
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<BoxShowPanel>(UIID.BoxShowPanel) == null, 5f));
		}

		/// <summary>The screen point under which a world point lies for the main camera (60° view).</summary>
		private static Vector3 ScreenOf(Vector3 world)
		{
			Transform cam = Camera.main.transform;
			// h is tan 30°, half the 60° vertical view, so a point rising h per unit of depth lies
			// on the top edge of the screen.
			float h = Mathf.Sin(30f * Mathf.Deg2Rad) / Mathf.Cos(30f * Mathf.Deg2Rad);
			// The world point in camera space, where z is depth in front of the camera.
			Vector3 local = Quaternion.Inverse(cam.rotation) * (world - cam.position);
			// The horizontal half extent is h times the aspect ratio; nx and ny run from -1 to 1
			// across the screen. A point straight ahead gives 0 and 0, which on 1920x1080 maps to
			// (960, 540).
			float nx = local.x / local.z / (h * Screen.width / Screen.height);
			float ny = local.y / local.z / h;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, 0f);
		}

		private static void Tap(Vector3 world)
		{
			// One frame after the press lets the game read the tap.
			Input.PressMouse(0, ScreenOf(world));
			EngineLoop.Step(EngineLoop.frameTime);
		}

		/// <summary>Taps the remaining grass until the field is empty and the chest opens.</summary>
		private static BoxShowPanel ClearField()
		{
			// Each step presses on the first remaining piece; the chest panel appearing, not an
			// empty root, ends the wait, and after 10 seconds the test fails.
			Assert.True(TestGame.RunUntil(() =>
			{
				if (Grass.childCount > 0)
				{
					Input.PressMouse(0, ScreenOf(Grass.GetChild(0).position));
				}
				return TestGame.Panel<BoxShowPanel>(UIID.BoxShowPanel) != null;
			}, 10f), "the chest did not open");
			return TestGame.Panel<BoxShowPanel>(UIID.BoxShowPanel);
		}

		private static GroundLevelUpPanel OpenMap()
		{
			// The panel is checked right after the click, so it must open within that click.
			TestGame.Click(Gaming, "MapBtn");
			GroundLevelUpPanel panel = TestGame.Panel<GroundLevelUpPanel>(UIID.GroundLevelUpPanel);
			Assert.NotNull(panel);
			return panel;
		}

		private static BigInteger NextFloorCost()
		{
			// The cost is on the row of the next floor, not the current one.
			return new BigInteger(TDGroundTable.GetData(TestGame.data.GetGroundLv() + 1).unlockCost);
		}

		private static void ClimbFloor()
		{
			// Exactly the cost is granted before the click, so paying it leaves the balance where
			// it was.
			PlayerInfoMgr.AddCoins(NextFloorCost());
			TestGame.Click(OpenMap(), "m_CostBtn");
		}

		[Fact]
		public void MowerDrivesItsPathCutsGrassAndPaysCoins()
		{
			Resume();
			Shooter shooter = GameCtrl.S.MainShooter;
			// With the shooter stopped only the mower cuts and pays; it is released in finally.
			shooter.IsUIStop = true;
			try
			{
				EngineLoop.Run(1f);
				// The test counts pay double while the m_Skill003Time field is above zero, read
				// once here.
				int rate = TestGame.Field<float>(GameCtrl.S, "m_Skill003Time") > 0 ? 2 : 1;
				Car mower = GameCtrl.S.LawnMower;
				Vector3 start = mower.m_Transform.position;
				BigInteger coins = PlayerInfoMgr.playerCoins;
				// Layer counts are taken before cutting, since a cut piece is stripped of its
				// layers.
				var layers = new Dictionary<Transform, int>();
				for (int i = 0; i < Grass.childCount; i++)
				{
					layers[Grass.GetChild(i)] = Grass.GetChild(i).childCount;
				}

				// Cut pieces leave the grass root, so a smaller child count shows that a cut
				// happened.
				Assert.True(TestGame.RunUntil(() => Grass.childCount < layers.Count, 8f), "the mower cut nothing");

				int cut = 0;
				foreach (KeyValuePair<Transform, int> piece in layers)
				{
					// A piece no longer under the root was cut: it must be hidden, and all its
					// layers count toward the pay.
					if (piece.Key.parent != Grass)
					{
						Assert.False(piece.Key.gameObject.activeSelf);
						cut += piece.Value;
					}
				}
				Assert.NotEqual(start, mower.m_Transform.position);
				// One base coin per layer: base 9, five layers cut and rate 2 give 90 more coins.
				Assert.Equal(coins + BaseCoin() * (cut * rate), PlayerInfoMgr.playerCoins);
				Assert.Equal(StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins), TestGame.Field<Text>(Gaming, "m_GoldText").text);

				// A hidden and shown again panel still follows the coins.
				Gaming.gameObject.SetActive(false);
				Gaming.gameObject.SetActive(true);
				// Blanking the text first shows that the next coin change rewrites it after the
				// panel was hidden and shown.
				TestGame.Field<Text>(Gaming, "m_GoldText").text = "";
				PlayerInfoMgr.AddCoins(1);
				Assert.Equal(StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins), TestGame.Field<Text>(Gaming, "m_GoldText").text);
			}
			finally
			{
				shooter.IsUIStop = false;
			}
		}

		[Fact]
		public void MowerReachesGrassStrongerThanItsPower()
		{
			Resume();
			GameData data = TestGame.data;
			int floor = data.GroundLv;
			int mission = data.MissionCount;
			int power = data.fireAutomaticData.FireAutoLv;
			Shooter shooter = GameCtrl.S.MainShooter;
			shooter.IsUIStop = true;
			try
			{
				// Floor 7's grass (strength 4), two layers deep: 8, more than the mower's power of 6.
				data.GroundLv = 7;
				data.MissionCount = 10;
				data.fireAutomaticData.FireAutoLv = 1;
				// The grass is laid for the changed floor and mission with the lowered power in
				// effect.
				GameCtrl.S.CreatGrass(false);
				// The mower reads its power and the grass once a second.
				EngineLoop.Run(1.1f);
				// Laid again after the mower's read, and the piece count taken from this field is
				// the baseline below.
				GameCtrl.S.CreatGrass(false);
				int pieces = Grass.childCount;
				// Init and Start put the mower back at its path's start with the new power.
				GameCtrl.S.LawnMower.Init();
				GameCtrl.S.LawnMower.Start();

				// Slowly, but on past the piece it may stand on at the start.
				Assert.True(TestGame.RunUntil(() => Grass.childCount <= pieces - 2, 10f), "the mower stopped short of the grass");
			}
			finally
			{
				// The saved floor, mission and power are put back and the grass laid again for
				// them.
				data.GroundLv = floor;
				data.MissionCount = mission;
				data.fireAutomaticData.FireAutoLv = power;
				GameCtrl.S.CreatGrass(false);
				shooter.IsUIStop = false;
			}
		}

		[Fact]
		public void CutGrassPaysTheProfitOfTheSkinInUse()
		{
			Resume();
			SkinData skins = TestGame.data.skinData;
			int usingId = skins.usingId;
			skins.SetUsingSkin(0);
			// Levels are added one at a time until 10; a skin already at 10 or more is left as it
			// is.
			while (skins.GetSkinLvlData(0).lvl < 10)
			{
				skins.AddSkinLvl(0);
			}
			try
			{
				int rate = TestGame.Field<float>(GameCtrl.S, "m_Skill003Time") > 0 ? 2 : 1;
				BigInteger coins = PlayerInfoMgr.playerCoins;
				// Three layers cut, paid as the mower and the cuts pay them; level 10 shows x2.0.
				GameCtrl.S.AddCoin(3, GameCtrl.S.GrassRoot.transform);
				// Plain 5 and rate 1 would give 5 * 2 * 3 = 30 more coins.
				Assert.Equal(coins + PlainCoin() * 2 * (3 * rate), PlayerInfoMgr.playerCoins);
			}
			finally
			{
				skins.SetUsingSkin(usingId);
			}
		}

		[Fact]
		public void WheelButtonShowsOnceTheThirdFieldOfTheFirstFloorIsLaid()
		{
			Resume();
			GameData data = TestGame.data;
			int floor = data.GroundLv;
			GameObject wheel = TestGame.Field<Button>(Gaming, "m_BtnWheel").gameObject;
			try
			{
				// The second field of the first floor, laid as at a start: the wheel is still locked.
				data.GroundLv = 1;
				data.InitCurMissionNum();
				data.AddMissionNum();
				GameCtrl.S.CreatGrass(false);
				// Hidden by hand, so only the game's own unlock can show it again.
				wheel.SetActive(false);

				Claim(ClearField(), "m_ClaimBtn");

				// After the claim the third mission is current, which shows the wheel and its tip.
				Assert.Equal(3, GameCtrl.S.TDMission.id);
				Assert.True(wheel.activeSelf);
				Assert.True(TestGame.Field<Image>(Gaming, "WheelTips").gameObject.activeSelf);
			}
			finally
			{
				data.GroundLv = floor;
			}
		}

		[Fact]
		public void TapFiresACutThatStripsTheGrassInItsWayAndSpendsAShot()
		{
			Resume();
			Shooter shooter = GameCtrl.S.MainShooter;
			// A piece of the front row, the one farthest from the mower.
			Vector3 mower = GameCtrl.S.LawnMower.m_Transform.position;
			Transform nearest = Grass.GetChild(0);
			// The smallest z is the front row; pieces within 0.01 of it count as the same row, and
			// of those the one farthest from the mower wins, so the cut reaches it before the
			// mower does.
			for (int i = 1; i < Grass.childCount; i++)
			{
				Vector3 p = Grass.GetChild(i).position;
				if (p.z < nearest.position.z - 0.01f
					|| (Mathf.Abs(p.z - nearest.position.z) < 0.01f && Vector3.Distance(p, mower) > Vector3.Distance(nearest.position, mower)))
				{
					nearest = Grass.GetChild(i);
				}
			}
			int before = shooter.LastCount;

			Tap(nearest.position);

			// The shot count drops, the stored count matches it, and the label shows it out of
			// 250.
			Assert.True(shooter.LastCount < before);
			Assert.Equal(shooter.LastCount, TestGame.data.GetShooterCount());
			Assert.Equal(shooter.LastCount + "/250", TestGame.Field<Text>(Gaming, "m_ShooterText").text);
			// The cut must take the piece within 1.5 seconds, leaving it with no layers.
			Assert.True(TestGame.RunUntil(() => nearest.parent != Grass, 1.5f), "the cut left the front grass");
			Assert.Equal(0, nearest.childCount);
		}

		[Fact]
		public void ShotsStopAtZeroUntilTheShooterPanelRefillsAfterAnAd()
		{
			Resume();
			Shooter shooter = GameCtrl.S.MainShooter;
			// With one shot left the tap spends it and the count reaches zero.
			shooter.LastCount = 1;
			Tap(Grass.GetChild(0).position);
			Assert.Equal(0, shooter.LastCount);
			Assert.Equal("0/250", TestGame.Field<Text>(Gaming, "m_ShooterText").text);
			Assert.True(TestGame.Field<Button>(Gaming, "m_BtnAddShooter").gameObject.activeSelf);

			// A tap at zero spends nothing.
			Tap(Grass.GetChild(0).position);
			Assert.Equal(0, shooter.LastCount);

			// The refill offer opens by itself within 11 seconds of running out, and pauses the
			// shooter.
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<ShooterPanel>(UIID.ShooterPanel) != null, 11f), "no refill offer");
			Assert.True(shooter.IsUIStop);
			// The ad button refills to 250 at once, closes the offer and lets the shooter run.
			TestGame.Click(TestGame.Panel<ShooterPanel>(UIID.ShooterPanel), "m_VedioFree");

			Assert.Null(TestGame.Panel<ShooterPanel>(UIID.ShooterPanel));
			Assert.Equal(250, shooter.LastCount);
			Assert.Equal(250, TestGame.data.GetShooterCount());
			Assert.False(shooter.IsUIStop);
			Assert.Equal("250/250", TestGame.Field<Text>(Gaming, "m_ShooterText").text);
		}

		[Fact]
		public void ClearedFieldOpensTheChestWhoseClaimPaysAndGrowsTheNextField()
		{
			Resume();
			int boxes = TestGame.data.BoxData.GetCurBox();
			BoxShowPanel box = ClearField();
			int index = GameCtrl.S.BoxValueIndex;
			int mission = TestGame.data.GetCurMissionNum();
			// While the chest is open play updates are off; the claim turns them on again.
			Assert.False(GameCtrl.S.IsCanUpdate);
			Assert.Equal(boxes + 1, TestGame.data.BoxData.GetCurBox());
			BigInteger coins = PlayerInfoMgr.playerCoins;
			// The chest pays 25 base coins times the multiple of the current box value row: base 9
			// and multiple 3 give 675.
			BigInteger pay = BaseCoin() * 25 * TDBoxValueTable.GetData(index).multiple;

			Claim(box, "m_ClaimBtn");

			Assert.Equal(coins + pay, PlayerInfoMgr.playerCoins);
			// The value index steps by one and wraps after ten rows, 9 going back to 0.
			Assert.Equal((index + 1) % 10, GameCtrl.S.BoxValueIndex);
			Assert.Equal(mission + 1, TestGame.data.GetCurMissionNum());
			Assert.True(GameCtrl.S.IsCanUpdate);
			// The new field's piece count comes from the row one past the new mission number.
			Assert.Equal(TDMissionTable.GetData(mission + 2).allGrassCount, Grass.childCount);
			Vector3 start = GameCtrl.S.LawnMower.m_Transform.position;
			// The mower is back on the first path point and moves again within half a second.
			Assert.True(Vector3.Distance(GameCtrl.S.CarPoint.transform.GetChild(0).position, start) < 0.1f, "the mower did not restart its path");
			EngineLoop.Run(0.5f);
			Assert.NotEqual(start, GameCtrl.S.LawnMower.m_Transform.position);
		}

		[Fact]
		public void DoubleClaimAfterAnAdPaysTwiceAndResetsTheMultiplier()
		{
			Resume();
			BoxShowPanel box = ClearField();
			int index = GameCtrl.S.BoxValueIndex;
			BigInteger coins = PlayerInfoMgr.playerCoins;
			// The double claim pays twice the plain chest pay.
			BigInteger pay = BaseCoin() * 25 * 2 * TDBoxValueTable.GetData(index).multiple;
			int mission = TestGame.data.GetCurMissionNum();

			// The plain claim, tapped while the coins of the double one fly, pays nothing more.
			Assert.True(TestGame.RunUntil(() => TestGame.Field<GameObject>(box, "m_GoldReward").activeSelf, 3f));
			TestGame.Click(box, "m_DoubleClaimBtn");
			TestGame.Click(box, "m_ClaimBtn");
			Assert.True(TestGame.RunUntil(() => TestGame.Panel<BoxShowPanel>(UIID.BoxShowPanel) == null, 5f));

			Assert.Equal(coins + pay, PlayerInfoMgr.playerCoins);
			// A double claim sets the value index back to 0 rather than stepping it.
			Assert.Equal(0, GameCtrl.S.BoxValueIndex);
			// The next field is counted only after the coins have flown, so 1.5 more seconds run
			// first.
			EngineLoop.Run(1.5f);
			Assert.Equal(mission + 1, TestGame.data.GetCurMissionNum());
		}

		[Fact]
		public void MapPanelPaysTheCostAndMovesTheWorldToTheNextFloor()
		{
			Resume();
			int lv = TestGame.data.GetGroundLv();
			BigInteger cost = NextFloorCost();
			// The cost is added first, so the click can pay it.
			PlayerInfoMgr.AddCoins(cost);
			BigInteger coins = PlayerInfoMgr.playerCoins;
			GroundLevelUpPanel panel = OpenMap();
			// The panel shows the cost formatted as the coin label is.
			Assert.Equal(StringHelper.FormatBigMoney(cost), TestGame.Field<Text>(panel, "m_Text").text);

			TestGame.Click(panel, "m_CostBtn");

			Assert.Null(TestGame.Panel<GroundLevelUpPanel>(UIID.GroundLevelUpPanel));
			Assert.Equal(coins - cost, PlayerInfoMgr.playerCoins);
			Assert.Equal(lv + 1, TestGame.data.GetGroundLv());
			// A new floor restarts the mission count at 0 and lays the field of mission row 1.
			Assert.Equal(0, TestGame.data.GetCurMissionNum());
			Transform floor = GameCtrl.S.Floor.transform;
			// The ground objects are found by the names in the table rows; only the new floor's is
			// shown.
			Assert.True(floor.Find(TDGroundTable.GetData(lv + 1).ground).gameObject.activeSelf);
			Assert.False(floor.Find(TDGroundTable.GetData(lv).ground).gameObject.activeSelf);
			Assert.Equal(TDMissionTable.GetData(1).allGrassCount, Grass.childCount);
		}

		[Fact]
		public void FloorCostIsRefusedWhenCoinsAreShort()
		{
			BigInteger cost = NextFloorCost();
			BigInteger had = PlayerInfoMgr.playerCoins;
			// Leaves exactly one coin short: had 100 and cost 50 add -51, leaving 49.
			PlayerInfoMgr.AddCoins(cost - 1 - had);
			int lv = TestGame.data.GetGroundLv();
			GroundLevelUpPanel panel = OpenMap();
			Button costBtn = TestGame.Field<Button>(panel, "m_CostBtn");
			// The cost button already shows its short-of-coins sprite before any click.
			Assert.Equal("TanKuanghui", costBtn.GetComponent<Image>().sprite.name);

			TestGame.Click(panel, "m_CostBtn");

			// A refused payment keeps the same panel open and changes neither coins nor floor.
			Assert.Same(panel, TestGame.Panel<GroundLevelUpPanel>(UIID.GroundLevelUpPanel));
			Assert.Equal(cost - 1, PlayerInfoMgr.playerCoins);
			Assert.Equal(lv, TestGame.data.GetGroundLv());
			TestGame.Click(panel, "m_NotNowgBtn");
			Assert.Null(TestGame.Panel<GroundLevelUpPanel>(UIID.GroundLevelUpPanel));
			// Adds back the difference, so the balance returns to what the test found.
			PlayerInfoMgr.AddCoins(had - (cost - 1));
		}

		[Fact]
		public void EighthFloorAsksForARatingAndFiveStarsOpenTheStorePage()
		{
			Resume();
			// Floors are bought one at a time; the rating panel must stay closed before the
			// eighth.
			while (TestGame.data.GroundNUm < 8)
			{
				Assert.Null(TestGame.Panel<StarGradePanel>(UIID.StarGradePanel));
				ClimbFloor();
			}
			StarGradePanel panel = TestGame.Panel<StarGradePanel>(UIID.StarGradePanel);
			Assert.NotNull(panel);
			// Only log text written after this point is searched.
			int logged = TestGame.log.ToString().Length;

			// Index 4 is the fifth star; turning it on is the whole action.
			TestGame.Field<Toggle[]>(panel, "m_StarToggles")[4].isOn = true;

			// Five stars log an OpenURL for the store page of the configured package and close the
			// panel.
			Assert.Contains("OpenURL: market://details?id=" + SDKConfig.S.marketPackageName, TestGame.log.ToString().Substring(logged));
			Assert.Null(TestGame.Panel<StarGradePanel>(UIID.StarGradePanel));
		}

		[Fact]
		public void FewerThanFiveStarsCloseTheRatingWithoutTheStore()
		{
			// Opened directly, with no floors climbed, to test the panel alone.
			StarGradePanel panel = UIMgr.S.OpenPanel(UIID.StarGradePanel) as StarGradePanel;
			int logged = TestGame.log.ToString().Length;

			// Index 3 is the fourth star.
			TestGame.Field<Toggle[]>(panel, "m_StarToggles")[3].isOn = true;

			Assert.DoesNotContain("OpenURL", TestGame.log.ToString().Substring(logged));
			Assert.Null(TestGame.Panel<StarGradePanel>(UIID.StarGradePanel));
		}
	}
}
