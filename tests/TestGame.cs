using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Boots the game once for the test run, as the example does: a GameMgr object and the player loop.
	/// The engine and the game are static, so every test shares this one booted game.
	/// </summary>
	public static class TestGame
	{
		public static readonly string dataPath = Path.Combine(Path.GetTempPath(), "sydatia-tests-" + Guid.NewGuid().ToString("N"));
		public static readonly StringWriter log = new StringWriter();
		private static bool s_Booted;

		public static void Boot()
		{
			if (s_Booted)
			{
				return;
			}
			s_Booted = true;
			Directory.CreateDirectory(dataPath);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
			Console.SetOut(new TeeWriter(Console.Out, log));
			new GameObject("GameMgr").AddComponent<GameMgr>();
			Assert.True(RunUntil(() => UIMgr.S.FindPanel(UIID.GamingPanel) != null, 10f), "the gaming panel did not open");
			EngineLoop.Run(0.5f);
		}

		/// <summary>Steps the loop until the condition holds or the seconds are spent.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (float t = 0; t < seconds; t += EngineLoop.frameTime)
			{
				if (condition())
				{
					return true;
				}
				EngineLoop.Step(EngineLoop.frameTime);
			}
			return condition();
		}

		public static T Panel<T>(UIID id) where T : AbstractPanel
		{
			return UIMgr.S.FindPanel(id) as T;
		}

		/// <summary>Reads a private or serialized field, as the view set it.</summary>
		public static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		public static void Click(object owner, string buttonField)
		{
			Field<Button>(owner, buttonField).onClick.Invoke();
		}

		/// <summary>
		/// Starts the game in a new process, as the README's start command does, on the save folder given;
		/// returns what it printed.
		/// </summary>
		public static string RunHost(string persistentDataPath, float seconds)
		{
			string dll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + seconds.ToString(CultureInfo.InvariantCulture));
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.UseShellExecute = false;
			info.Environment["UNITY_PERSISTENT_DATA_PATH"] = persistentDataPath;
			using (Process process = Process.Start(info))
			{
				var error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output + error.Result;
			}
		}

		public static GameData data
		{
			get { return DataClassHandler<GameData>.data; }
		}

		private class TeeWriter : TextWriter
		{
			private readonly TextWriter m_A;
			private readonly TextWriter m_B;

			public TeeWriter(TextWriter a, TextWriter b)
			{
				m_A = a;
				m_B = b;
			}

			public override System.Text.Encoding Encoding
			{
				get { return m_A.Encoding; }
			}

			public override void Write(char value)
			{
				m_A.Write(value);
				m_B.Write(value);
			}

			public override void Write(string value)
			{
				m_A.Write(value);
				m_B.Write(value);
			}

			public override void WriteLine(string value)
			{
				m_A.WriteLine(value);
				m_B.WriteLine(value);
			}
		}
	}
}
