/*
 * Plays the pair-discarding draw game from the player's side and checks the discards, the draw and
 * the end screen. Hands are split by card height, with cards below y 0 counted as the player's.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameVIITests : Play
{
	static int[] Hand(bool player) { return Cards().Where(c => c.transform.position.y < 0 == player).Select(c => c.num).ToArray(); }

	/// <summary>
	/// Jokers are left out, so a lone joker never counts as a pair.
	/// </summary>
	static bool HasPair(int[] hand) { return hand.Where(n => n < 52).GroupBy(n => n % 13).Any(g => g.Count() > 1); }

	[Fact]
	public void PairsLeaveBothHandsADrawnPairLeavesAndTheSideThatRunsOutWins()
	{
		Load("gamevii", 1);
		GameObject sound = GameObject.Find("SoundManager");
		Until(() => GameVII_Main.gamef == 3 && GameVII_Main.turn == 0);
		int[] mine = Hand(true), cpu = Hand(false);
		Assert.False(HasPair(mine) || HasPair(cpu));
		Assert.Equal(1, (mine.Length + cpu.Length) % 2);

		// Every card but the joker in the computer's hand pairs one of the player's.
		Game_CardCtrl drawn = Cards().First(c => c.transform.position.y > 0 && c.num < 52);
		int rank = drawn.num % 13;
		Click(drawn.gameObject);
		Until(() => GameVII_Main.gamef == 3);
		Assert.DoesNotContain(Cards(), c => c.num < 52 && c.num % 13 == rank);
		// Drawing adds one card and discarding the matched pair removes two, which leaves the
		// player one card fewer.
		Assert.Equal(mine.Length - 1, Hand(true).Length);

		Until(() =>
		{
			if (GameVII_Main.gamef == 3 && GameVII_Main.turn == 0) Click(Cards().First(c => c.transform.position.y > 0).gameObject);
			return GameVII_Main.gamef == 6;
		}, 50000);
		Assert.Equal(Hand(true).Length == 0 ? "YOU WIN!" : "YOU LOSE!", Text("CharParent_CountD"));
		// Only one card, the one that never paired, is left on the table at the end.
		Assert.Single(Cards());
		Assert.True(Active("button_retry") && Active("button_end"));
		Click("button_end");
		Until(() => Engine.sceneName == "title", 200);
		Assert.Same(sound, GameObject.Find("SoundManager"));
	}
}
