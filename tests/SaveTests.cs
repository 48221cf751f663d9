/*
 * Checks that game data reaches the save file and comes back: an auto-saved change read by a
 * second host started on a copy of that file, defaults when the file is gone, and a written save
 * loaded again. Each test boots the game first and puts back what it changed.
 */
using System.IO;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveTests
	{
		public SaveTests()
		{
			TestGame.Boot();
		}

		/// <summary>
		/// A change is written by the auto-save a few seconds later, and a new start on that save
		/// shows it again.
		/// </summary>
		[Fact]
		public void ProgressIsAutoSavedAndComesBackAfterARestart()
		{
			Shooter shooter = GameCtrl.S.MainShooter;
			shooter.IsUIStop = true;
			try
			{
				TestGame.data.SetShooterCount(123);
				string path = DataClassHandler<GameData>.dataFilePath;
				// The auto-save must write the change within 5 seconds and leave the data marked
				// clean.
				Assert.True(TestGame.RunUntil(() => File.Exists(path) && File.ReadAllText(path).Contains("\"CurShooterCount\":123"), 5f));
				Assert.False(TestGame.data.IsDataDirty());

				string restart = Path.Combine(TestGame.dataPath, "restart");
				Directory.CreateDirectory(restart);
				// The copy sits in its own folder, so the second host reads it without touching
				// this host's file.
				File.Copy(path, Path.Combine(restart, Path.GetFileName(path)), true);
				// That host runs for one second; its output must show the loaded count and no
				// exception.
				string output = TestGame.RunHost(restart, 1f);
				Assert.Contains("ShooterText: 123/250", output);
				Assert.DoesNotContain("Exception", output);
			}
			finally
			{
				TestGame.data.SetShooterCount(Shooter.MAX_COUNT);
				shooter.LastCount = Shooter.MAX_COUNT;
				shooter.IsUIStop = false;
			}
		}

		[Fact]
		public void ANewSaveStartsFromEmptyDataAndALoadedOneKeepsItsValues()
		{
			string path = DataClassHandler<GameData>.dataFilePath;
			DataClassHandler<GameData>.Save();
			GameData before = TestGame.data;
			string coins = PlayerInfoMgr.playerCoins.ToString();
			before.AddGoldCount(5);
			DataClassHandler<GameData>.Save();
			string saved = File.ReadAllText(path);
			try
			{
				// With no file, a new PlayerInfoMgr starts from defaults: 250 shots and floor 1.
				File.Delete(path);
				new PlayerInfoMgr();
				Assert.Equal(250, TestGame.data.CurShooterCount);
				Assert.Equal(1, TestGame.data.GetGroundLv());
				// Saved and loaded before any change, the new save keeps the coins it shows.
				string shown = PlayerInfoMgr.playerCoins.ToString();
				DataClassHandler<GameData>.Save();
				new PlayerInfoMgr();
				Assert.Equal(shown, PlayerInfoMgr.playerCoins.ToString());

				// Writing the earlier text back and loading again gives the coins plus the 5
				// added.
				File.WriteAllText(path, saved);
				new PlayerInfoMgr();
				Assert.Equal((new BigInteger(coins) + 5).ToString(), PlayerInfoMgr.playerCoins.ToString());
			}
			finally
			{
				// The saved text is written back and loaded even if a check failed.
				File.WriteAllText(path, saved);
				new PlayerInfoMgr();
			}
		}
	}
}
