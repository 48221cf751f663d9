/*
 * Tests for the game's effect components. Each test builds a small hierarchy and wires the
 * component's public or private fields to new child objects. Most hierarchies are built inactive
 * and switched on only after the fields are set, so the component starts with its fields filled as
 * a scene would fill them. The tests then advance the engine with EngineLoop.Run or
 * EngineLoop.Step and check scale, colour, position and activity at set times. xUnit runs the
 * constructor before every test, and TestGame.Boot gives them a shared game, so Camera.main,
 * GameCtrl.S and the skill data carry over from test to test.
 */
using System.Collections.Generic;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The effect components, each added to a GameObject with its fields set as a scene sets them,
	/// then driven over the engine's frames.
	/// </summary>
	public class EffectTests
	{
		public EffectTests()
		{
			TestGame.Boot();
		}

		/// <summary>
		/// The root stays inactive until all four sprite fields (happy, sad and two fades) point at
		/// its new children.
		/// </summary>
		private static KimochiCtrller NewKimochi()
		{
			GameObject root = Inactive("Kimochi");
			KimochiCtrller k = root.AddComponent<KimochiCtrller>();
			k.sprHappy = Add<SpriteRenderer>("Happy", root);
			k.sprSad = Add<SpriteRenderer>("Sad", root);
			k.sprFades = new List<SpriteRenderer> { Add<SpriteRenderer>("Fade0", root), Add<SpriteRenderer>("Fade1", root) };
			root.SetActive(true);
			return k;
		}

		[Fact]
		public void KimochiFadesInTheMoodThenFadesAllOutTwoSecondsLater()
		{
			KimochiCtrller k = NewKimochi();
			// Straight after activation no face or fade sprite is shown.
			Assert.False(k.sprHappy.gameObject.activeSelf || k.sprSad.gameObject.activeSelf || k.sprFades[0].gameObject.activeSelf);

			// A happy mood shows the happy face and the fades and leaves the sad face hidden.
			k.SetKimochii(true);
			Assert.True(k.sprHappy.gameObject.activeSelf && k.sprFades[1].gameObject.activeSelf);
			Assert.False(k.sprSad.gameObject.activeSelf);
			// At 0.5 s the first fade is opaque and the second is part way in, while the face is
			// still transparent. So the fades come in one after another, ahead of the face.
			EngineLoop.Run(0.5f);
			Assert.Equal(1f, k.sprFades[0].color.a, 2);
			Assert.InRange(k.sprFades[1].color.a, 0.1f, 0.95f);
			Assert.Equal(0f, k.sprHappy.color.a, 2);
			// By 1.7 s the face is opaque at its full scale of one.
			EngineLoop.Run(1.2f);
			Assert.Equal(1f, k.sprHappy.color.a, 2);
			Near(Vector3.one, k.sprHappy.transform.localScale);

			// At 2.6 s the face and fades are back to zero alpha, but their objects are still
			// active. Fading out works through colour alone.
			EngineLoop.Run(0.9f);
			Assert.Equal(0f, k.sprHappy.color.a, 2);
			Assert.Equal(0f, k.sprFades[1].color.a, 2);
			Assert.True(k.sprHappy.gameObject.activeSelf && k.sprFades[0].gameObject.activeSelf);
			Object.Destroy(k.gameObject);
		}

		[Fact]
		public void KimochiCalledAgainSwitchesTheFaceAndRestartsTheHoldTime()
		{
			KimochiCtrller k = NewKimochi();
			k.SetKimochii(true);
			EngineLoop.Run(1.5f);
			// A second call at 1.5 s, while the happy face is still held, swaps to the sad face
			// and puts the first fade back to transparent.
			k.SetKimochii(false);
			Assert.True(k.sprSad.gameObject.activeSelf);
			Assert.False(k.sprHappy.gameObject.activeSelf);
			Assert.Equal(0f, k.sprFades[0].color.a, 2);

			// Counted from the second call, the sad face is opaque at 1.5 s and clear by 2.6 s.
			// That is the same timing as a first call, so the call restarts the timeline.
			EngineLoop.Run(1.5f);
			Assert.Equal(1f, k.sprSad.color.a, 2);
			EngineLoop.Run(1.1f);
			Assert.Equal(0f, k.sprSad.color.a, 2);
			Object.Destroy(k.gameObject);
		}

		/// <summary>
		/// The extra root makes localPosition, which the asserts check, relative to a parent;
		/// destroying that root cleans up both objects. No field links Normal and Die to the
		/// component, only their names and place under it.
		/// </summary>
		private static MosquitoCtrller NewMosquito()
		{
			GameObject go = Inactive("Mosquito");
			go.transform.SetParent(new GameObject("MosquitoRoot").transform, false);
			Node("Normal", go);
			Node("Die", go);
			MosquitoCtrller m = go.AddComponent<MosquitoCtrller>();
			go.SetActive(true);
			return m;
		}

		[Fact]
		public void MosquitoFliesItsPathAndDiesWithACameraShakeAndAFall()
		{
			MosquitoCtrller m = NewMosquito();
			Transform normal = m.transform.Find("Normal");
			Transform die = m.transform.Find("Die");
			// Activation places the mosquito at its start point (5, 3, 0).
			Near(new Vector3(5, 3, 0), m.transform.localPosition);

			// Show sets State, shows Normal and hides Die.
			m.Show();
			Assert.True(m.State && normal.gameObject.activeSelf);
			Assert.False(die.gameObject.activeSelf);
			// After 0.5 s it has moved 3.2 units left, from x = 5 to x = 1.8.
			EngineLoop.Run(0.5f);
			Near(new Vector3(1.8f, 3, 0), m.transform.localPosition);
			Assert.Equal(1f, normal.localScale.x);
			// Flying on, within 3 s Normal's x scale turns negative, which mirrors the sprite, and
			// the mosquito is then left of x = 0.1.
			Assert.True(TestGame.RunUntil(() => normal.localScale.x < 0, 3f), "Normal is not mirrored on the left");
			Assert.True(m.transform.localPosition.x < 0.1f);

			// The camera position is kept from before Die so that the shake can be measured
			// against it.
			Transform cam = Camera.main.transform;
			Vector3 camPos = cam.localPosition;
			m.Die();
			Assert.False(m.State || normal.gameObject.activeSelf);
			Assert.True(die.gameObject.activeSelf);
			// One frame after Die the camera has moved, and the size of that offset is checked
			// against a bound.
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.NotEqual(camPos, cam.localPosition);
			Assert.InRange((cam.localPosition - camPos).magnitude, 0f, 0.2f * 1.74f);
			// Half a second later the shake is over and the camera is back where it started.
			EngineLoop.Run(0.5f);
			Near(camPos, cam.localPosition);
			// One second after that the mosquito has fallen to world y = -10 and Die is hidden
			// again.
			EngineLoop.Run(1f);
			Assert.Equal(-10f, m.transform.position.y, 2);
			Assert.False(die.gameObject.activeSelf);
			Object.Destroy(m.transform.parent.gameObject);
		}

		[Fact]
		public void MosquitoDiesOnceAndShowMidFallRestartsTheEntry()
		{
			MosquitoCtrller m = NewMosquito();
			Transform cam = Camera.main.transform;
			m.Show();
			EngineLoop.Run(0.6f);
			// Die comes at 0.6 s and the fall then runs for 0.6 s before the second Die.
			m.Die();
			EngineLoop.Run(0.6f);
			Vector3 camPos = cam.localPosition;
			float y = m.transform.position.y;
			// A second Die in mid-fall starts no new shake, since the camera stays put after a
			// frame. It also does not stop the fall, since y keeps dropping.
			m.Die();
			EngineLoop.Step(EngineLoop.frameTime);
			Near(camPos, cam.localPosition);
			Assert.True(m.transform.position.y < y, "the fall stopped");

			// Show during the fall puts the mosquito back at the start point and replays the
			// entry. After 0.5 s it is at x = 1.8 again, as after a first Show.
			m.Show();
			Near(new Vector3(5, 3, 0), m.transform.localPosition);
			Assert.True(m.State && m.transform.Find("Normal").gameObject.activeSelf);
			EngineLoop.Run(0.5f);
			Near(new Vector3(1.8f, 3, 0), m.transform.localPosition);
			Object.Destroy(m.transform.parent.gameObject);
		}

		[Fact]
		public void ShitsFadeInWithTheirParticleAndFadeOutWhenThrownAway()
		{
			GameObject root = Inactive("Shits");
			ShitsCtrller s = root.AddComponent<ShitsCtrller>();
			s.ShitRenders = new[] { Add<SpriteRenderer>("Shit0", root), Add<SpriteRenderer>("Shit1", root) };
			// The particle is played before activation so the asserts below show that activating
			// the component stops it and clears the sprites.
			s.ShitParticle = Add<ParticleSystem>("Particle", root);
			s.ShitParticle.Play();
			root.SetActive(true);
			// After activation the sprites are clear and the particle is stopped.
			Near(Color.clear, s.ShitRenders[1].color);
			Assert.False(s.ShitParticle.isPlaying);

			// Show moves the root to (-1.5, -2, 0), sets State and plays the particle. By 0.6 s
			// the sprites are fully white.
			s.Show();
			Near(new Vector3(-1.5f, -2, 0), root.transform.localPosition);
			Assert.True(s.State && s.ShitParticle.isPlaying && root.activeSelf);
			EngineLoop.Run(0.6f);
			Near(Color.white, s.ShitRenders[0].color);

			// ThrowAway stops the particle at once, but the colour is still white in that frame.
			// The fade to clear completes within 0.6 s.
			s.ThrowAway();
			Assert.False(s.State || s.ShitParticle.isPlaying);
			Near(Color.white, s.ShitRenders[0].color);
			EngineLoop.Run(0.6f);
			Near(Color.clear, s.ShitRenders[1].color);
			Object.Destroy(root);
		}

		[Fact]
		public void HideCarClearsTheImageAndTextAndHidesOnlyTheCar()
		{
			GameObject root = Inactive("HideCar");
			HideCarCtrller h = root.AddComponent<HideCarCtrller>();
			h.imgBG = Add<Image>("BG", root);
			h.txtTime = Add<Text>("Time", root);
			h.objCar = Node("Car", root);
			root.SetActive(true);

			// SetState(false) hides the image and text through colour alone, keeping their objects
			// active, while the car object is deactivated.
			h.SetState(false);
			Near(Color.clear, h.imgBG.color);
			Near(Color.clear, h.txtTime.color);
			Assert.False(h.objCar.activeSelf);
			Assert.True(h.imgBG.gameObject.activeSelf && h.txtTime.gameObject.activeSelf);

			// SetState(true) brings both colours back to white and shows the car again.
			h.SetState(true);
			Near(Color.white, h.imgBG.color);
			Near(Color.white, h.txtTime.color);
			Assert.True(h.objCar.activeSelf);
			Object.Destroy(root);
		}

		[Fact]
		public void BtnCDShowsTheTimeLeftUntilTheCountReachesTheTotal()
		{
			GameObject root = Inactive("BtnCD");
			BtnCDCtrller b = root.AddComponent<BtnCDCtrller>();
			Image mask = Add<Image>("Mask", root);
			Text cd = Add<Text>("Cd", root);
			// _imgMask and _txtCd are private, so the helper Set writes them by reflection.
			Set(b, "_imgMask", mask);
			Set(b, "_txtCd", cd);
			root.SetActive(true);
			Assert.False(b.IsBtnInCD);

			// SetCd(10, 4) means 4 of 10 counted, so 6 are left. The mask fill is 6 / 10 = 0.6 and
			// the text reads "6".
			b.SetCd(10, 4);
			Assert.True(b.IsBtnInCD && mask.gameObject.activeSelf && cd.gameObject.activeSelf);
			Assert.Equal(0.6f, mask.fillAmount, 4);
			Assert.Equal("6", cd.text);

			// Once the count equals the total the cooldown ends, and the mask and the text are
			// hidden.
			b.SetCd(10, 10);
			Assert.False(b.IsBtnInCD || mask.gameObject.activeSelf || cd.gameObject.activeSelf);
			Object.Destroy(root);
		}

		[Fact]
		public void ADBonusCountsDownEverySecondStopsWhenHiddenAndRestartsWhenShown()
		{
			GameObject root = Inactive("ADBonus");
			ADBonusBtn b = root.AddComponent<ADBonusBtn>();
			Text label = Add<Text>("Timer", root);
			Set(b, "m_TimerLable", label);
			root.SetActive(true);
			// Activation starts the count at 10, shown as "00 : 10"; later values such as "00 : 7"
			// carry no leading zero on the seconds.
			Assert.Equal("00 : 10", label.text);

			// A run of 3.1 s holds three whole-second ticks, taking the count from 10 to 7.
			EngineLoop.Run(3.1f);
			Assert.Equal("00 : 7", label.text);
			// While the object is inactive the count does not move. Activating it again restarts
			// the count from 10, not from 7.
			root.SetActive(false);
			EngineLoop.Run(2f);
			Assert.Equal("00 : 7", label.text);

			root.SetActive(true);
			Assert.Equal("00 : 10", label.text);
			// A run of 1.1 s gives one tick, from 10 to 9.
			EngineLoop.Run(1.1f);
			Assert.Equal("00 : 9", label.text);
			Object.Destroy(root);
		}

		[Fact]
		public void PopBtnGrowsWhilePressedAndShrinksBackOnRelease()
		{
			// No field needs setting here, so the object is not built inactive.
			PopBtn p = new GameObject("Pop").AddComponent<PopBtn>();
			// A press grows the scale to 1.2 within 0.1 s, and a release shrinks it back to 1
			// within 0.1 s.
			p.OnPointerDown(new PointerEventData());
			EngineLoop.Run(0.1f);
			Near(Vector3.one * 1.2f, p.transform.localScale);
			p.OnPointerUp(new PointerEventData());
			EngineLoop.Run(0.1f);
			Near(Vector3.one, p.transform.localScale);

			// A release mid-press turns back from where the press got to.
			p.OnPointerDown(new PointerEventData());
			EngineLoop.Step(EngineLoop.frameTime);
			float pressed = p.transform.localScale.x;
			// One frame into a press the scale lies strictly between 1 and 1.2. The release must
			// shrink from that value rather than first jump to 1.2.
			Assert.InRange(pressed, 1.01f, 1.19f);
			p.OnPointerUp(new PointerEventData());
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.True(p.transform.localScale.x < pressed);
			EngineLoop.Run(0.2f);
			Near(Vector3.one, p.transform.localScale);
			Object.Destroy(p.gameObject);
		}

		[Fact]
		public void SkillItemUnlocksOnItsEventThenRunsTheSkillAndItsCooldown()
		{
			SkillItemBtn btn = NewSkillItem();
			// Skill 0's data is filled from table row 0 before InitSkillData reads it.
			SkillData data = TestGame.data.GetSkillDataList()[0];
			data.SetData(TDSkillTable.GetData(0));
			btn.InitSkillData(0);
			// While skill 0 is locked, the black cover and the unlock image are shown.
			Assert.True(btn.m_BlackImg.gameObject.activeSelf && btn.m_UnlockImg.gameObject.activeSelf);

			// Unlocking a different skill, index 1, leaves this button locked.
			TestGame.data.GetSkillDataList()[1].SetIsOnlock();
			Assert.True(btn.m_UnlockImg.gameObject.activeSelf);
			// Unlocking its own skill hides all three covers with no further call to the button.
			data.SetIsOnlock();
			Assert.False(btn.m_BlackImg.gameObject.activeSelf || btn.m_UnlockImg.gameObject.activeSelf || btn.m_CdBlackImg.gameObject.activeSelf);

			// The effect phase lasts the skill's time in GameCtrl; shortened here so the test stays short.
			float effectTime = GameCtrl.S.SkillCDList[0];
			// The finally block restores the shared effect time and destroys the button, even if
			// an assert fails.
			GameCtrl.S.SkillCDList[0] = 1f;
			try
			{
				// Skill1 is set to 0 first, so reading 1 afterwards proves that StartADSkill set
				// it.
				GameCtrl.S.Skill1 = 0;
				// Starting the skill marks its first free use, shows the black cover as the effect
				// timer and keeps the cooldown cover and the ad button hidden.
				btn.StartADSkill();
				Assert.Equal(1, GameCtrl.S.Skill1);
				Assert.Equal(1, data.GetFirstFree());
				Assert.True(btn.m_BlackImg.gameObject.activeSelf);
				Assert.False(btn.m_CdBlackImg.gameObject.activeSelf || btn.ADBtn.gameObject.activeSelf);
				// Half way through the 1 s effect, the black cover's fill is 0.5 to one decimal.
				EngineLoop.Run(0.5f);
				Assert.Equal(0.5f, btn.m_BlackImg.fillAmount, 1);

				// By 1.1 s the effect is over and the cooldown has begun: the cooldown cover and
				// the ad button show. The saved cold time is between 0.01 and 1 s below the
				// table's coldTime, and the cover is nearly full.
				EngineLoop.Run(0.6f);
				Assert.True(btn.m_CdBlackImg.gameObject.activeSelf && btn.ADBtn.gameObject.activeSelf);
				Assert.InRange(data.GetColdTime(), TDSkillTable.GetData(0).coldTime - 1f, TDSkillTable.GetData(0).coldTime - 0.01f);
				Assert.InRange(btn.m_CdBlackImg.fillAmount, 0.98f, 1f);
			}
			finally
			{
				GameCtrl.S.SkillCDList[0] = effectTime;
				Object.Destroy(btn.gameObject);
			}
		}

		[Fact]
		public void SkillItemSendsTheGuideEventOnlyOnTheFirstUse()
		{
			SkillItemBtn btn = NewSkillItem();
			TestGame.data.GetSkillDataList()[2].SetData(TDSkillTable.GetData(2));
			btn.InitSkillData(2);
			// Only text written to TestGame.log after this point is searched, because the log is
			// shared by all tests.
			int start = TestGame.log.ToString().Length;
			btn.StartADSkill();
			btn.StartADSkill();
			string log = TestGame.log.ToString().Substring(start);
			// Equal first and last positions mean the text occurs at most once; the Contains check
			// then makes it exactly once over two uses.
			Assert.Equal(log.IndexOf("SkillGuide: 2"), log.LastIndexOf("SkillGuide: 2"));
			Assert.Contains("SkillGuide: 2", log);
			Assert.Equal(1, TestGame.data.GetSkillDataList()[2].GetFirstFree());
			Object.Destroy(btn.gameObject);
		}

		[Fact]
		public void SkillItemResumesASavedCooldownAndClearsItAtTheEnd()
		{
			SkillItemBtn btn = NewSkillItem();
			SkillData data = TestGame.data.GetSkillDataList()[2];
			data.SetData(TDSkillTable.GetData(2));
			data.SetIsOnlock();
			// Skill 2 is unlocked with 12 s of cold time saved before the button is set up, as a
			// reload would leave it.
			data.SetColdTime(12);
			btn.InitSkillData(2);
			Assert.True(btn.m_CdBlackImg.gameObject.activeSelf && btn.m_BlackImg.gameObject.activeSelf);
			Assert.False(btn.m_UnlockImg.gameObject.activeSelf);
			EngineLoop.Step(EngineLoop.frameTime);
			// One frame on, the 12 s remainder shows as a cooldown fill of 0.4.
			Assert.Equal(0.4f, btn.m_CdBlackImg.fillAmount, 2);

			// A 0.3 s remainder runs out within 0.5 s: cold time is 0 and both covers are hidden.
			// It is still 0 after another 0.2 s, so no new cooldown starts.
			data.SetColdTime(0.3f);
			btn.InitSkillData(2);
			EngineLoop.Run(0.5f);
			Assert.Equal(0f, data.GetColdTime());
			Assert.False(btn.m_CdBlackImg.gameObject.activeSelf || btn.m_BlackImg.gameObject.activeSelf);
			EngineLoop.Run(0.2f);
			Assert.Equal(0f, data.GetColdTime());
			Object.Destroy(btn.gameObject);
		}

		/// <summary>
		/// The button itself sits on the root, and each cover image is a separate child.
		/// </summary>
		private static SkillItemBtn NewSkillItem()
		{
			GameObject root = Inactive("SkillItem");
			SkillItemBtn btn = root.AddComponent<SkillItemBtn>();
			btn.m_Button = root.AddComponent<Button>();
			btn.m_BlackImg = Add<Image>("Black", root);
			btn.m_UnlockImg = Add<Image>("Unlock", root);
			btn.m_CdBlackImg = Add<Image>("CdBlack", root);
			// The ad button starts hidden, which is the state the skill test expects it to keep
			// while the effect runs.
			btn.ADBtn = Add<Button>("AD", root);
			btn.ADBtn.gameObject.SetActive(false);
			root.SetActive(true);
			return btn;
		}

		[Fact]
		public void NormalPanelPopsItsRootOnOpenAndResetsItOnClose()
		{
			// m_Root is private and is read through TestGame.Field.
			NormalPanel panel = (NormalPanel)UIMgr.S.OpenPanel(UIID.NormalPanel);
			Transform root = TestGame.Field<Transform>(panel, "m_Root");
			// The opening pop reaches a scale of 1.1 at 0.2 s and is back to 1 by 0.45 s.
			EngineLoop.Run(0.2f);
			Assert.Equal(1.1f, root.localScale.x, 2);
			EngineLoop.Run(0.25f);
			Near(Vector3.one, root.localScale);

			// Opening again while the panel is shown restarts the pop, so the scale is above 1.02
			// after 0.1 s. Closing mid-pop puts the scale back to 1 at once and removes the panel.
			UIMgr.S.OpenPanel(UIID.NormalPanel);
			EngineLoop.Run(0.1f);
			Assert.True(root.localScale.x > 1.02f);
			UIMgr.S.ClosePanelAsUIID(UIID.NormalPanel);
			Near(Vector3.one, root.localScale);
			Assert.Null(UIMgr.S.FindPanel(UIID.NormalPanel));
		}

		[Fact]
		public void NormalPanelTakesTheBackKeyBeforeThePanelsBelow()
		{
			// The reward panel is opened first so that it sits below NormalPanel.
			AbstractPanel reward = UIMgr.S.OpenTopPanel(UIID.RewardPanel, null, "100");
			UIMgr.S.OpenPanel(UIID.NormalPanel);
			// After one frame the reward panel has not rewarded and NormalPanel is still open. The
			// key therefore did not reach the panel below and did not close NormalPanel.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.False(TestGame.Field<bool>(reward, "m_Rewarded"));
			Assert.NotNull(UIMgr.S.FindPanel(UIID.NormalPanel));
			// Both panels are closed so later tests start without them.
			UIMgr.S.ClosePanelAsUIID(UIID.NormalPanel);
			UIMgr.S.ClosePanelAsUIID(UIID.RewardPanel);
		}

		[Fact]
		public void ColorGradientInterpolatesEvenlyBetweenTheStops()
		{
			Color green = new Color(0, 1, 0, 1);
			Color[] colors = { Color.red, green, Color.blue };
			// The three stops sit at 0, 0.5 and 1. t = 0.75 is half way from green to blue, giving
			// (0, 0.5, 0.5), and t = 0.25 is half way from red to green. A t above 1 gives the
			// last stop.
			Near(new Color(0, 0.5f, 0.5f, 1), ColorGradientHelper.CalcualteColor(colors, 0.75f));
			Near(new Color(0.5f, 0.5f, 0, 1), ColorGradientHelper.CalcualteColor(colors, 0.25f));
			Near(Color.red, ColorGradientHelper.CalcualteColor(colors, 0f));
			Near(green, ColorGradientHelper.CalcualteColor(colors, 0.5f));
			Near(Color.blue, ColorGradientHelper.CalcualteColor(colors, 1f));
			Near(Color.blue, ColorGradientHelper.CalcualteColor(colors, 1.5f));
		}

		[Fact]
		public void TestPutsObjectsOnRingsAroundTheCentre()
		{
			test t = new GameObject("Rings").AddComponent<test>();
			t.T = new GameObject("Centre");
			t.T.transform.position = new Vector3(10, 0, 0);
			// One frame runs so the component has started before 累计排序 is called.
			EngineLoop.Step(EngineLoop.frameTime);

			var placed = new List<GameObject>();
			for (int i = 0; i < 36; i++)
			{
				placed.Add(new GameObject("Ring" + i));
				t.累计排序(placed[i]);
			}
			// Offsets are measured from the centre at (10, 0, 0). Object 0 sits at radius 2, 30°
			// off the z axis, so its offset is (2 sin 30°, 0, 2 cos 30°) = (1, 0, 1.73). Object 11
			// lies on the z axis at radius 2. Object 12 starts the next ring at radius 4 and 15°.
			Near(new Vector3(11, 0, 2 * Mathf.Cos(30 * Mathf.Deg2Rad)), placed[0].transform.position);
			Near(new Vector3(10, 0, 2), placed[11].transform.position);
			Near(new Vector3(10 + 4 * Mathf.Sin(15 * Mathf.Deg2Rad), 0, 4 * Mathf.Cos(15 * Mathf.Deg2Rad)), placed[12].transform.position);
			Assert.Same(t.T.transform, placed[12].transform.parent);
			// Ring 1 (24 at 15 degrees) is full; the angle halves again only after ring 3.
			Assert.Equal(15f, t.Sque.Coner);
			Assert.Equal(2, t.Sque.Cengshu);
			Assert.Equal(0, t.Sque.CurIndex);
			Object.Destroy(t.T);
			Object.Destroy(t.gameObject);
		}

		[Fact]
		public void TestTurnsTheObjectAtTheScreenCentreTransparentAndBackOnAMiss()
		{
			test t = new GameObject("Picker").AddComponent<test>();
			Transform cam = Camera.main.transform;
			GameObject target = new GameObject("Target");
			target.AddComponent<SphereCollider>();
			Renderer renderer = target.AddComponent<Renderer>();
			// The target is 1.5 units straight ahead of the camera, so a ray from the screen
			// centre meets its collider.
			target.transform.position = cam.position + cam.forward * 1.5f;
			// Screen.width / 2 and Screen.height / 2 are integer divisions, which give the centre
			// pixel.
			Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);

			// After a click the target is listed, and its material uses render queue 3000 and the
			// Standard shader.
			Input.PressMouse(0, centre);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.Contains(target, t.list);
			Assert.Equal(3000, renderer.material.renderQueue);
			Assert.Equal("Standard", renderer.material.shader.name);

			// A frame without a click leaves the material as it was.
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.Equal(3000, renderer.material.renderQueue);

			// A collider without a Renderer in front is left out, and a miss still restores the rest.
			GameObject bare = new GameObject("Bare");
			bare.AddComponent<SphereCollider>();
			// The bare sphere is nearer the camera than the target, so it is the first thing the
			// ray meets.
			bare.transform.position = cam.position + cam.forward * 0.5f;
			Input.PressMouse(0, centre);
			EngineLoop.Step(EngineLoop.frameTime);
			Assert.DoesNotContain(bare, t.list);
			Object.Destroy(bare);

			// Turning the camera by -90° about x points the ray away from the target, so the click
			// misses. The miss sets the target's render queue back to -1. The finally block
			// restores the shared camera.
			Quaternion rotation = cam.localRotation;
			cam.localRotation = Quaternion.Euler(-90, 0, 0);
			try
			{
				Input.PressMouse(0, centre);
				EngineLoop.Step(EngineLoop.frameTime);
				Assert.Equal(-1, renderer.material.renderQueue);
			}
			finally
			{
				cam.localRotation = rotation;
				Object.Destroy(target);
				Object.Destroy(t.gameObject);
			}
		}

		/// <summary>
		/// Objects are created inactive so fields can be set before the components start.
		/// </summary>
		private static GameObject Inactive(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// worldPositionStays is false, so the child keeps its local values under the new parent.
		/// </summary>
		private static GameObject Node(string name, GameObject parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		private static T Add<T>(string name, GameObject parent) where T : Component
		{
			return Node(name, parent).AddComponent<T>();
		}

		/// <summary>
		/// Only instance fields that are not public are searched. A name that is not found makes
		/// GetField return null, and the SetValue call on it then throws.
		/// </summary>
		private static void Set(object owner, string name, object value)
		{
			owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
		}

		/// <summary>
		/// Vectors match when the distance between them is below 0.01.
		/// </summary>
		private static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
		}

		/// <summary>
		/// Colours match when the summed absolute differences of r, g, b and a are below 0.001.
		/// </summary>
		private static void Near(Color expected, Color actual)
		{
			Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b)
				+ Mathf.Abs(expected.a - actual.a) < 0.001f, "expected " + expected + " but was " + actual);
		}

	}
}
