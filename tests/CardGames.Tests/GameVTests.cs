/*
 * Checks the card-count game's hand totals, its bust and stand outcomes, and that the computer's
 * next card comes from the shared random stream. NextCard fixes each dealt card's number before
 * the script reads it.
 */
using UnityEngine;
using Xunit;

public class GameVTests : Play
{
	[Fact]
	public void HitCountsAcesAndFaceCardsOver21LosesAtOnceAndStandCompares()
	{
		Load("gamev", 1);
		GameV_Main.turn = 0;
		NextCard(3);
		NextCard(5);
		Until(() => GameV_Main.gamef == 2);
		Assert.Equal("10", Text("CharParent_Score0"));
		// An ace counts 11 below 11, then 1; over 21 loses whatever the computer holds.
		Click("button_hit");
		NextCard(0);
		Until(() => GameV_Main.gamef == 2);
		// The four and six made 10, which is below 11, so the ace counts 11 for 21; the next ace
		// (13) then counts 1, giving 22.
		Assert.Equal(21, GameV_Main.score[0]);
		Click("button_hit");
		NextCard(13);
		Until(() => GameV_Main.gamef == 4);
		Assert.Equal("22", Text("CharParent_Score0"));
		Assert.Equal("00", Text("CharParent_Score1"));
		Assert.Equal("YOU LOSE!", Text("CharParent_CountD"));

		// A jack and a king make 20; the computer, dealt a ten and an ace, stands above it.
		Click("button_retry");
		Wait(60);
		GameV_Main.turn = 0;
		NextCard(10);
		NextCard(12);
		Until(() => GameV_Main.gamef == 2);
		Assert.Equal(20, GameV_Main.score[0]);
		Click("button_stand");
		NextCard(9);
		NextCard(26);
		Until(() => GameV_Main.gamef == 2);
		Assert.Equal("21", Text("CharParent_Score1"));
		Until(() => GameV_Main.gamef == 4);
		Assert.Equal("YOU LOSE!", Text("CharParent_CountD"));
		Click("button_end");
		Until(() => Engine.sceneName == "title", 200);
	}

	[Fact]
	public void TheComputerIsDealtTheCardItPeekedAt()
	{
		Load("gamev", 2);
		GameV_Main.turn = 1;
		NextCard(1);
		NextCard(2);
		Until(() => GameV_Main.gamef == 2 && GameV_Main.gamec == 1);
		UnityEngine.Random.State peek = UnityEngine.Random.state;
		bool[] deck = (bool[])GameV_Main.deckf.Clone();
		Wait(1);
		Assert.Equal(3, GameV_Main.gamef);
		Wait(1);
		int dealt = Cards()[2].num;
		UnityEngine.Random.state = peek;
		int next;
		// Replays the deal from the saved random state by drawing indices from 0 to 51 and
		// skipping any that the saved deckf copy marks false; the first index kept must match the
		// card dealt.
		do { next = UnityEngine.Random.Range(0, 52); } while (!deck[next]);
		Assert.Equal(next, dealt);
	}
}
