using System.Linq;
using UnityEngine;
using Xunit;

public class GameITests : Play
{
	static Game_CardCtrl Card(int num) { return Cards().Single(c => c.num == num); }

	static void Pick(int num) { Click(Card(num).gameObject); }

	// Two cards on the table that pair: the same rank, or both jokers.
	static int[] Pair()
	{
		var cards = Cards().Select(c => c.num).ToArray();
		return cards.SelectMany(a => cards.Where(b => a < b && (a < 52 && b < 52 && a % 13 == b % 13 || a >= 52 && b >= 52)).Select(b => new[] { a, b })).First();
	}

	[Fact]
	public void APairScoresAndKeepsTheTurnAMissPassesItAndTheMatchEnds()
	{
		Load("gamei", 1);
		GameI_Main.turn = 0;
		Until(() => Text("CharParent_CountD") == "3");
		Until(() => GameI_Main.gamef == 2);
		Assert.Equal("", Text("CharParent_CountD"));

		// Two aces pair.
		Pick(0);
		Pick(13);
		Until(() => GameI_Main.gamef == 2);
		Assert.Equal("01", Text("CharParent_Score0"));
		Assert.Equal(0, GameI_Main.turn);
		Assert.Equal(52, Cards().Length);

		// An ace and a joker do not: the miss sound, both turned back, and the turn passes.
		Heard();
		Pick(26);
		Pick(52);
		Until(() => GameI_Main.gamef == 1);
		Assert.Contains("oneshot se_7", Heard());
		Assert.False(FaceUp(Card(26)) || FaceUp(Card(52)));
		Assert.Equal(1, GameI_Main.turn);
		Assert.Equal(52, Cards().Length);

		Until(() =>
		{
			if (GameI_Main.gamef == 2 && GameI_Main.turn == 0)
			{
				foreach (int num in Pair()) Pick(num);
			}
			return GameI_Main.gamef == 4;
		});
		Assert.Equal(27, GameI_Main.score[0] + GameI_Main.score[1]);
		Assert.Equal(Result(GameI_Main.score[0], GameI_Main.score[1]), Text("CharParent_CountD"));
		Assert.True(Active("button_retry") && Active("button_end"));

		// Retry deals again in the same scene.
		Click("button_retry");
		Wait(61);
		Assert.Equal(0, GameI_Main.gamef);
		Assert.Equal("00", Text("CharParent_Score0"));
		Assert.False(Active("button_retry"));
		Assert.Equal(54, Cards().Count(c => !FaceUp(c)));
	}

	[Fact]
	public void TheComputerTurnsTheCardsItSawOfTheSameRank()
	{
		Load("gamei", 2);
		GameI_Main.turn = 0;
		Until(() => GameI_Main.gamef == 2);
		Pick(4);
		Pick(5);
		// Make each of the computer's first picks another suit of a card the player turned.
		foreach (int seen in new[] { 5, 4 })
		{
			Until(() => GameI_Main.turn == 1 && GameI_Main.gamef == 2 && Cards().Any(FaceUp));
			Game_CardCtrl first = Cards().Single(FaceUp);
			Assert.DoesNotContain(first.num, new[] { 4, 5 });
			first.num = seen + 13;
			Until(() => GameI_Main.gamef == 3);
			Assert.True(FaceUp(Card(seen)));
			Until(() => GameI_Main.gamef != 3);
			Assert.DoesNotContain(Cards(), c => c.num == seen);
		}
		Assert.Equal(2, GameI_Main.score[1]);
	}
}
