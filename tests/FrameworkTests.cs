/*
 * Tests for the game's base pieces, plus the coin spending check in PlayerInfoMgr. Global state
 * they change is put back before they finish: the skill table is reloaded in a finally block, the
 * handler on the shared event hub is removed, and the coins are restored.
 */
using System.Collections.Generic;
using System.Text;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules the start rests on: the table reader, BigInteger and the event hub.
	/// </summary>
	public class FrameworkTests
	{
		public FrameworkTests()
		{
			TestGame.Boot();
		}

		[Fact]
		public void TableReaderMapsColumnsByNameAndKeepsTheFirstRowOfAnId()
		{
			// Columns are out of order and include one the table does not use. The text starts
			// with a BOM and contains a blank line and a repeated Id 7, and the last row ends in
			// \n alone. Id 7 keeps its first row, and its empty ColdTime reads as 0.
			string text = "\uFEFFContinuedTime\tExtra\tId\tSkillName\tColdTime\r\n"
				+ "12\tx\t7\tBoost\t\r\n"
				+ "\r\n"
				+ "99\ty\t7\tAgain\t5\r\n"
				+ "30\tz\t8\tFast\t4\n";
			try
			{
				TDSkillTable.Parse(Encoding.UTF8.GetBytes(text));
				Assert.Equal(2, TDSkillTable.count);
				TDSkill first = TDSkillTable.GetData(7);
				Assert.Equal("Boost", first.skillName);
				Assert.Equal(12, first.continuedTime);
				Assert.Equal(0, first.coldTime);
				Assert.Equal(4, TDSkillTable.GetData(8).coldTime);
			}
			finally
			{
				// The real table is reloaded even when an assert fails, because other tests read
				// it; it holds three rows.
				TDSkillTable.Parse(Resources.Load<TextAsset>("Table/Skill").bytes);
			}
			Assert.Equal(3, TDSkillTable.count);
		}

		[Fact]
		public void BigIntegerGoesPastLongAndRoundTripsThroughItsText()
		{
			// The value is long.MaxValue × 1000 + 1, which is too large for a long.
			BigInteger big = new BigInteger("9223372036854775807") * 1000 + 1;
			Assert.Equal("9223372036854775807001", big.ToString());
			Assert.Equal(big, new BigInteger(big.ToString()));
			Assert.True(big > new BigInteger(long.MaxValue));
			Assert.True(new BigInteger("-5") < 0);
			Assert.Equal(-1, new BigInteger(5).CompareTo(new BigInteger(6)));
			// Division truncates: 7 / 2 gives 3.
			Assert.Equal("3", (new BigInteger(7) / 2).ToString());
		}

		[Fact]
		public void EventsReachTheirHandlersOnceAndStopAfterUnRegister()
		{
			EventSystem hub = new EventSystem();
			List<object> got = new List<object>();
			OnEvent handler = (key, param) => got.Add(param[0]);
			hub.Register(EventID.OnCoinsAdd, handler);
			// The handler is registered twice, yet it runs only once for "a". It ignores the other
			// key and, after UnRegister, gets nothing for "b".
			hub.Register(EventID.OnCoinsAdd, handler);
			hub.Send(EventID.OnCoinsAdd, "a");
			hub.Send(EventID.OnEXPAdd, "other key");
			hub.UnRegister(EventID.OnCoinsAdd, handler);
			hub.Send(EventID.OnCoinsAdd, "b");
			Assert.Equal(new object[] { "a" }, got.ToArray());
		}

		[Fact]
		public void SpendingMoreCoinsThanHeldIsRefused()
		{
			int refused = 0;
			OnEvent onRefused = (key, param) => refused++;
			TSingleton<EventSystem>.S.Register(EventID.MoneyNotEnough, onRefused);
			BigInteger before = PlayerInfoMgr.playerCoins;
			// Spending one coin more than held is refused, leaves the coins unchanged and sends
			// MoneyNotEnough once. Spending exactly all of them is allowed and leaves the total
			// coins earned unchanged.
			Assert.False(PlayerInfoMgr.AddCoins(-(before + 1)));
			TSingleton<EventSystem>.S.UnRegister(EventID.MoneyNotEnough, onRefused);
			Assert.Equal(before, PlayerInfoMgr.playerCoins);
			Assert.Equal(1, refused);
			BigInteger total = TestGame.data.GetTotalCoins();
			Assert.True(PlayerInfoMgr.AddCoins(-before));
			Assert.Equal(new BigInteger(0), PlayerInfoMgr.playerCoins);
			Assert.Equal(total, TestGame.data.GetTotalCoins());
			// The spent coins are added back for later tests.
			PlayerInfoMgr.AddCoins(before);
		}
	}
}
