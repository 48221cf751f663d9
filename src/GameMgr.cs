using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The object the first scene holds. It keeps the modules (AddCom) and runs the start process;
	/// when every start node has finished, play starts: the save, the world and the gaming panel,
	/// and after a time away the offline reward.
	/// </summary>
	public class GameMgr : TMonoSingleton<GameMgr>
	{
		/// <summary>
		/// Set once the network time answered.
		/// </summary>
		public static bool s_GameInNet = false;

		/// <summary>
		/// Seconds away from the game before a start offers the offline reward.
		/// </summary>
		public const int OFFLINE_MIN_SECONDS = 60;

		/// <summary>
		/// Seconds between two stamps of the last play time in the save.
		/// </summary>
		public const float PLAY_TIME_STAMP_INTERVAL = 10f;

		private PlayerInfoMgr m_PlayerInfoMgr;
		private bool m_IsGameStart;
		private float m_StampTimer;

		public T AddCom<T>() where T : Component
		{
			T com = gameObject.GetComponent<T>();
			if (com == null)
			{
				com = gameObject.AddComponent<T>();
			}
			return com;
		}

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			AddCom<FunctionDelegate>();
			AddCom<StartProcessModule>().onProcessFinish = StartGame;
		}

		private void StartGame()
		{
			Log.i("Start process finished");
			m_PlayerInfoMgr = new PlayerInfoMgr();
			int awaySeconds = GetAwaySeconds();
			StampPlayTime();

			GameCtrl world = GameCtrl.S;
			UIMgr.S.OpenPanel(UIID.GamingPanel);
			if (awaySeconds >= OFFLINE_MIN_SECONDS)
			{
				UIMgr.S.OpenTopPanel(UIID.OfflinePanel, null, awaySeconds);
			}
			m_IsGameStart = true;
		}

		private void Update()
		{
			if (!m_IsGameStart)
			{
				return;
			}
			m_StampTimer += Time.deltaTime;
			if (m_StampTimer >= PLAY_TIME_STAMP_INTERVAL)
			{
				m_StampTimer = 0;
				StampPlayTime();
			}
		}

		/// <summary>
		/// Seconds since the last stamped play time; 0 for a new save.
		/// </summary>
		private int GetAwaySeconds()
		{
			long lastTime = long.Parse(DataClassHandler<GameData>.data.lastPlayTimeString);
			if (lastTime <= 0)
			{
				return 0;
			}
			return (int)Math.Min(NowSeconds() - lastTime, int.MaxValue);
		}

		private void StampPlayTime()
		{
			DataClassHandler<GameData>.data.SetLastPlayTime(NowSeconds().ToString());
		}

		private static long NowSeconds()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}
