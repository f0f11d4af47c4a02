/*
 * Plays the flip-and-score game by clicking the first card on each player turn, and checks the
 * points per card, the turn passing, the empty-table end and a retry.
 */
using System.Linq;
using Xunit;

public class GameVITests : Play
{
	[Fact]
	public void FlipsScoreTheirRankOrTwentyTurnsAlternateAndTheLastCardEndsIt()
	{
		Load("gamevi", 1);
		GameVI_Main.turn = 0;
		Until(() => GameVI_Main.gamef == 2);
		Game_CardCtrl king = Cards()[0];
		king.num = 12;
		Click(king.gameObject);
		Until(() => GameVI_Main.gamef == 1);
		Assert.Equal("013", Text("CharParent_Score0"));
		Assert.Equal(1, GameVI_Main.turn);
		Until(() => GameVI_Main.gamef == 2 && GameVI_Main.turn == 0);
		Assert.Equal(52, Cards().Length);
		Game_CardCtrl joker = Cards()[0];
		joker.num = 52;
		Click(joker.gameObject);
		Until(() => GameVI_Main.gamef == 1);
		// The king scored 13 and the joker adds 20, so 13 + 20 = 33.
		Assert.Equal(33, GameVI_Main.score[0]);

		Until(() =>
		{
			if (GameVI_Main.gamef == 2 && GameVI_Main.turn == 0) Click(Cards()[0].gameObject);
			return GameVI_Main.gamef == 4;
		}, 20000);
		Assert.Empty(Cards());
		Assert.Equal(Result(GameVI_Main.score[0], GameVI_Main.score[1]), Text("CharParent_CountD"));
		Click("button_retry");
		Wait(61);
		Assert.Equal(54, Cards().Count(c => !FaceUp(c)));
		// The score shows three digits, unlike the two shown in the other games.
		Assert.Equal("000", Text("CharParent_Score0"));
	}
}
