/*
 * Plays the gameiii scene through the Play helpers. Each round is run until gamef reaches 3, and
 * the two dealt cards are found by where they lie. Their numbers are overwritten so the outcome is
 * known. Hand labels and chip stacks are checked at the moment Labelled matches.
 */
using UnityEngine;
using Xunit;

public class GameIIITests : Play
{
	/// <summary>
	/// The point at which the tests read the hand labels: gamef is 4 and gamec has reached 90.
	/// </summary>
	static bool Labelled() { return GameIII_Main.gamef == 4 && GameIII_Main.gamec == 90; }

	// The player's card and the computer's, once the betting starts.
	static Game_CardCtrl[] Deal(int mine, int cpu)
	{
		CallUntil(() => GameIII_Main.gamef == 3);
		// The player's card lies at (0, -1.2) and the computer's at (0, 1.2); the numbers are set
		// before the cards are compared.
		Game_CardCtrl[] cards = { CardAt(0, -1.2f), CardAt(0, 1.2f) };
		cards[0].num = mine;
		cards[1].num = cpu;
		return cards;
	}

	[Fact]
	public void TheComputersCardShowsTheHigherRankWinsTheSuitBreaksATieAndAFoldLoses()
	{
		Load("gameiii", 1);
		// A king loses to an ace.
		Game_CardCtrl[] cards = Deal(12, 13);
		Assert.False(FaceUp(cards[0]));
		Assert.True(FaceUp(cards[1]));
		CallUntil(Labelled);
		Assert.True(FaceUp(cards[0]));
		Assert.Equal("LOSE", Text("CharParent_Hand0"));
		Assert.Equal("WIN!!", Text("CharParent_Hand1"));
		// Whoever wins the hand, the two stacks still add up to 80 once it is settled.
		Assert.Equal(80, GameIII_Main.chip[0] + GameIII_Main.chip[1]);

		// Two sixes: the lower suit wins.
		Deal(5, 18);
		CallUntil(Labelled);
		Assert.Equal("WIN!!", Text("CharParent_Hand0"));

		// Against a two the computer raises; the player folds.
		Deal(1, 20);
		CallUntil(() => Active("button_fold") || GameIII_Main.gamef == 4);
		// The computer's stack plus both bets, taken before the fold; after the fold the test
		// expects this to be the computer's stack.
		int cpu = GameIII_Main.chip[1] + GameIII_Main.bet[0] + GameIII_Main.bet[1];
		Click("button_fold");
		Until(Labelled);
		Assert.Equal("FOLDED", Text("CharParent_Hand0"));
		Assert.Equal(cpu, GameIII_Main.chip[1]);

		CallUntil(() => GameIII_Main.gamef == 5, 20000);
		Assert.Equal(Result(GameIII_Main.chip[0], GameIII_Main.chip[1]), Text("CharParent_CountD"));
		Click("button_retry");
		Wait(61);
		Assert.Equal(0, GameIII_Main.gamef);
		Assert.Equal("40", Text("CharParent_Chip0"));
		Assert.False(Active("button_end"));
	}

	[Fact]
	public void TheComputerFoldsAgainstAnAce()
	{
		Load("gameiii", 2);
		Deal(26, 12);
		CallUntil(Labelled);
		Assert.Equal("FOLDED", Text("CharParent_Hand1"));
		Assert.Equal("WIN!!", Text("CharParent_Hand0"));
		Assert.True(GameIII_Main.chip[0] > 40);
	}
}
