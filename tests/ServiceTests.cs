/*
 * Checks services beside play: the buzzer choice in PlayerPrefs, the social score and its ranking
 * events, the network time request, the debug menu, key bindings, and the user name in story text.
 * The network tests route HttpClient through a TcpListener on this machine that WithListener sets
 * as the default proxy, so the test picks the status and body the request gets. RunRealTime steps
 * the loop with real sleeps until the request's callback has run.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Settings, social, network time, the debug menu, key bindings and story text.
	/// </summary>
	public class ServiceTests
	{
		public ServiceTests()
		{
			TestGame.Boot();
		}

		[Fact]
		public void BuzzerChoiceIsReadFromAndKeptInPlayerPrefs()
		{
			// Setting reads the choice once, on its first use.
			PlayerPrefs.SetInt("BUZZER", 1);
			Setting setting = Setting.S;
			Assert.False(setting.isBuzzerAble);

			// The stored value is the reverse of the flag: enabling writes 0 and disabling writes
			// 1.
			setting.isBuzzerAble = true;
			Assert.Equal(0, PlayerPrefs.GetInt("BUZZER"));
			setting.isBuzzerAble = false;
			Assert.Equal(1, PlayerPrefs.GetInt("BUZZER"));

			// An unchanged choice writes nothing.
			PlayerPrefs.SetInt("BUZZER", 7);
			setting.isBuzzerAble = false;
			Assert.Equal(7, PlayerPrefs.GetInt("BUZZER"));
			// Puts the stored choice back to 1, as the test found it read.
			PlayerPrefs.SetInt("BUZZER", 1);
		}

		[Fact]
		public void SocialPostsTheScoreAndAnswersRanksAndRefreshes()
		{
			int refreshed = -1;
			// The refresh event's first parameter is the number of ranking entries.
			OnEvent onRefresh = (key, param) => refreshed = (int)param[0];
			EventSystem.S.Register(SDKEventID.OnFBRefreshRankScoreEvent, onRefresh);
			try
			{
				SocialModule.S.SyncScore2Social(1234);
				UserInfoBase self = SocialModule.S.GetSelfUserInfo();
				Assert.Equal(1234, self.score);
				// The next user beyond a score must be strictly above it: 1000 finds self at 1234,
				// while 1234 itself finds nobody.
				Assert.Same(self, SocialModule.S.GetNextUserInfoBeyondScore(1000));
				Assert.Null(SocialModule.S.GetNextUserInfoBeyondScore(1234));

				// A sign-in refreshes the ranking, which reports how many entries it holds.
				EventSystem.S.Send(SDKEventID.OnFBLoginEvent);
				// Self is the only entry, so the count is 1.
				Assert.Equal(1, refreshed);
			}
			finally
			{
				EventSystem.S.UnRegister(SDKEventID.OnFBRefreshRankScoreEvent, onRefresh);
			}
		}

		[Fact]
		public void NetworkTimePassesTheAnswerLessTwoCharacters()
		{
			string request = null;
			string answer = null;
			bool called = false;
			// Cleared first, so the check afterwards shows the answer set it.
			GameMgr.s_GameInNet = false;
			// The body has two characters before the digits; only the rest reaches the callback.
			WithListener("200 OK", "0=1700000000123", line => request = line, () =>
			{
				NetworkTimer.S.GetNetTime(time => { answer = time; called = true; });
				Assert.True(RunRealTime(() => called, 5));
			});
			Assert.Equal("1700000000123", answer);
			Assert.True(GameMgr.s_GameInNet);
			Assert.Contains("/cgi-bin/gts/time5a.pr?a=1", request);
		}

		[Fact]
		public void NetworkTimeAnswersNullOnAnErrorStatusOrNoConnection()
		{
			// Starts from false, so the check afterwards shows an error status leaves it unset.
			GameMgr.s_GameInNet = false;
			string answer = "x";
			bool called = false;
			WithListener("503 Service Unavailable", "0=1700000000123", line => { }, () =>
			{
				NetworkTimer.S.GetNetTime(time => { answer = time; called = true; });
				Assert.True(RunRealTime(() => called, 5));
			});
			Assert.Null(answer);
			Assert.False(GameMgr.s_GameInNet);

			// A listener that is gone: the request fails to connect.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			int port = ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			IWebProxy proxy = HttpClient.DefaultProxy;
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			try
			{
				answer = "x";
				called = false;
				NetworkTimer.S.GetNetTime(time => { answer = time; called = true; });
				Assert.True(RunRealTime(() => called, 5));
				Assert.Null(answer);
			}
			finally
			{
				// The earlier default proxy is put back even if a check failed.
				HttpClient.DefaultProxy = proxy;
			}
		}

		[Fact]
		public void DebugMenuButtonsGiveCoinsExperienceWeaponsAndFreeSkills()
		{
			GameData data = TestGame.data;
			int[] weaponLocks = new int[data.GetWeaponDataList().Count];
			int[] skillFree = new int[data.GetSkillDataList().Count];
			for (int i = 0; i < weaponLocks.Length; i++)
			{
				weaponLocks[i] = data.GetWeaponDataList()[i].m_isOnlock;
			}
			for (int i = 0; i < skillFree.Length; i++)
			{
				skillFree[i] = data.GetSkillDataList()[i].m_isFirstFree;
				// Set through SetFirstFree before the press, so the check afterwards sees the
				// button's change.
				data.GetSkillDataList()[i].SetFirstFree();
			}
			GameObject go = new GameObject("DebugTools");
			MyDebugTools tools = go.AddComponent<MyDebugTools>();
			tools.isOpenMenu = true;
			// The mower and the shooter pay no coins meanwhile.
			bool playing = GameCtrl.S.IsCanUpdate;
			GameCtrl.S.IsCanUpdate = false;
			try
			{
				BigInteger coins = PlayerInfoMgr.playerCoins;
				BigInteger exp = PlayerInfoMgr.playerExp;
				GUILayout.PressButton("添加大量金钱");
				GUILayout.PressButton("添加大量经验");
				GUILayout.PressButton("解锁所有武器");
				GUILayout.PressButton("一次技能免广告");
				// Two frames let the menu's GUI pass handle the queued presses.
				EngineLoop.Step(EngineLoop.frameTime);
				EngineLoop.Step(EngineLoop.frameTime);

				// Each press applies once.
				Assert.Equal(coins + 100000000, PlayerInfoMgr.playerCoins);
				Assert.Equal(exp + 100000, PlayerInfoMgr.playerExp);
				Assert.All(data.GetWeaponDataList(), w => Assert.Equal(1, w.GetIsOnlock()));
				Assert.All(data.GetSkillDataList(), s => Assert.Equal(0, s.GetFirstFree()));

				// A closed menu ignores presses.
				tools.isOpenMenu = false;
				coins = PlayerInfoMgr.playerCoins;
				GUILayout.PressButton("添加大量金钱");
				EngineLoop.Step(EngineLoop.frameTime);
				Assert.Equal(coins, PlayerInfoMgr.playerCoins);
			}
			finally
			{
				GameCtrl.S.IsCanUpdate = playing;
				UnityEngine.Object.Destroy(go);
				for (int i = 0; i < weaponLocks.Length; i++)
				{
					data.GetWeaponDataList()[i].m_isOnlock = weaponLocks[i];
				}
				for (int i = 0; i < skillFree.Length; i++)
				{
					data.GetSkillDataList()[i].m_isFirstFree = skillFree[i];
				}
			}
		}

		[Fact]
		public void BoundKeyFiresOncePerPressAndRebindingTakesTheHandlersReplacedKeyAndAction()
		{
			int first = 0;
			int second = 0;
			// Creat and BingingKeyValue chain, returning the handler with F7 as its key and the
			// counting action.
			MyActionHandler handler = new MyActionHandler().Creat().BingingKeyValue(KeyCode.F7, () => first++);
			try
			{
				// The binding calls through the handler, so a later ReplaceValue changes what the
				// key runs.
				MyTestBehaviour.BindingKeycodeEvent(handler.currentKey, _ => handler.currentAction());
				Input.PressKey(KeyCode.F7);
				EngineLoop.Run(0.2f);
				Assert.Equal(1, first);

				// A new action runs on the same key; a new key needs the binding renewed.
				handler.ReplaceValue(() => second++).ReplaceKey(KeyCode.F8);
				MyTestBehaviour.ReBinding(handler.currentKey, _ => handler.currentAction());
				// F7, the old key, must no longer fire once the binding is renewed on F8.
				Input.PressKey(KeyCode.F7);
				EngineLoop.Step(EngineLoop.frameTime);
				Input.PressKey(KeyCode.F8);
				EngineLoop.Run(0.2f);
				Assert.Equal(1, first);
				Assert.Equal(1, second);
			}
			finally
			{
				// Breaks the bindings even if a check failed.
				MyTestBehaviour.BreakBinding();
			}
		}

		[Fact]
		public void StoryTextGetsTheUserNameOnceTheModuleWoke()
		{
			GameObject go = new GameObject("Polt");
			// Created inactive, so the module has not woken; until then placeholders are left as
			// they are.
			go.SetActive(false);
			PoltProcessModule module = go.AddComponent<PoltProcessModule>();
			try
			{
				Assert.Equal("Hi <user_name>!", module.ProcessDrama("Hi <user_name>!"));
				// Activating wakes the module, after which every placeholder is filled and text
				// without one passes unchanged.
				go.SetActive(true);
				Assert.Equal("Hi SnowCold, SnowCold!", module.ProcessDrama("Hi <user_name>, <user_name>!"));
				Assert.Equal("No name here", module.ProcessDrama("No name here"));
			}
			finally
			{
				UnityEngine.Object.Destroy(go);
			}
		}

		// Steps the loop in real time, for work done off the loop (a web request).
		private static bool RunRealTime(Func<bool> condition, double seconds)
		{
			// A Stopwatch measures real time rather than game time, since the request runs off the
			// loop; 20 ms sleeps give it room.
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.Elapsed.TotalSeconds < seconds)
			{
				EngineLoop.Step(EngineLoop.frameTime);
				Thread.Sleep(20);
			}
			// Checked once more, so a result arriving on the last pass is not missed.
			return condition();
		}

		// Runs the body with HTTP requests sent through a proxy on this machine that answers one
		// request with the status and body given.
		private static void WithListener(string status, string body, Action<string> onRequest, Action run)
		{
			// Port 0 asks the system for a free port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			IWebProxy proxy = HttpClient.DefaultProxy;
			// The listener acts as the HTTP proxy, so the whole request arrives here.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			// Serves a single connection on a background task.
			Task serve = Task.Run(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					StringBuilder head = new StringBuilder();
					byte[] buffer = new byte[1024];
					// Reads until the blank line that ends the headers, or until the client
					// closes.
					while (!head.ToString().Contains("\r\n\r\n"))
					{
						int read = stream.Read(buffer, 0, buffer.Length);
						if (read <= 0)
						{
							break;
						}
						head.Append(Encoding.ASCII.GetString(buffer, 0, read));
					}
					// Only the request line, up to the first carriage return, goes to the
					// callback.
					onRequest(head.ToString().Split('\r')[0]);
					byte[] content = Encoding.UTF8.GetBytes(body);
					// Content-Length and Connection: close let the client read the whole body and
					// know the reply has ended.
					byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(reply, 0, reply.Length);
					stream.Write(content, 0, content.Length);
				}
			});
			try
			{
				run();
			}
			finally
			{
				// The proxy is put back and the listener stopped even if the body failed.
				HttpClient.DefaultProxy = proxy;
				listener.Stop();
			}
			// The reply must have been sent within a second of the body ending.
			Assert.True(serve.Wait(1000));
		}
	}
}
