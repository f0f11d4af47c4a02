using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameIITests : Play
{
	// A side's five cards are the row at y -1.2 for the player, 1.2 for the computer.
	static void SetHand(float y, params int[] nums)
	{
		Game_CardCtrl[] hand = Row(y);
		for (int i = 0; i < 5; i++) hand[i].num = nums[i];
	}

	static bool Labelled() { return GameII_Main.gamef == 6 && GameII_Main.gamec == 90; }

	[Fact]
	public void DealChangeBetShowdownFoldAndTheMatchEnd()
	{
		Load("gameii", 3);
		GameObject sound = GameObject.Find("SoundManager");
		Until(() => GameII_Main.gamef == 1);
		GameII_Main.turn = GameII_Main.fturn = 0;
		Until(() => Active("button_change"));
		Game_CardCtrl[] dealt = Row(-1.2f);
		Assert.All(dealt, c => Assert.True(FaceUp(c)));
		Click(dealt[0].gameObject);
		Click(dealt[1].gameObject);
		Assert.Equal(0.5f, Scenes.TintOf(dealt[1]).b);
		Click("button_change");
		Until(() => GameII_Main.turn == 1);
		Game_CardCtrl[] drawn = Row(-1.2f);
		Assert.DoesNotContain(dealt[0], drawn);
		Assert.DoesNotContain(dealt[1], drawn);
		Assert.Equal(dealt.Skip(2), drawn.Skip(2));

		// Three kings against a pair of twos; a raise puts the player one ahead.
		Until(() => Active("button_call"));
		SetHand(-1.2f, 12, 25, 38, 1, 3);
		SetHand(1.2f, 14, 27, 4, 6, 8);
		Click("button_raise");
		Assert.Equal("02", Text("CharParent_Bet0"));
		Assert.Equal("38", Text("CharParent_Chip0"));
		Assert.False(Active("button_fold"));
		CallUntil(Labelled);
		Assert.Equal("3 CARDS", Text("CharParent_Hand0"));
		Assert.Equal("1 PAIR", Text("CharParent_Hand1"));
		Assert.Equal(80, GameII_Main.chip[0] + GameII_Main.chip[1]);
		Assert.True(GameII_Main.chip[0] > 40);
		Assert.Equal(GameII_Main.chip[0].ToString("D2"), Text("CharParent_Chip0"));

		// The computer bets first and raises; the player folds and loses the pot.
		Until(() => GameII_Main.gamef == 1);
		GameII_Main.turn = GameII_Main.fturn = 1;
		CallUntil(() => GameII_Main.gamef == 5);
		SetHand(1.2f, 14, 27, 4, 6, 8);
		CallUntil(() => GameII_Main.gamef == 5 && GameII_Main.turn == 0);
		Assert.True(Active("button_fold"));
		int cpu = GameII_Main.chip[1] + GameII_Main.bet[0] + GameII_Main.bet[1];
		Click("button_fold");
		Until(Labelled);
		Assert.Equal("FOLDED", Text("CharParent_Hand0"));
		Assert.Equal(cpu, GameII_Main.chip[1]);

		CallUntil(() => GameII_Main.gamef == 7, 20000);
		Assert.Equal(Result(GameII_Main.chip[0], GameII_Main.chip[1]), Text("CharParent_CountD"));
		Click("button_end");
		Until(() => Engine.sceneName == "title", 200);
		Assert.Same(sound, GameObject.Find("SoundManager"));
	}

	[Fact]
	public void JudgeHandNamesEachCategoryWithItsRankAndSuitKeys()
	{
		Load("gameii", 1);
		CallUntil(() => GameII_Main.gamef == 4);
		GameII_Main main = Object.FindObjectsOfType<GameII_Main>()[0];
		MethodInfo judge = typeof(GameII_Main).GetMethod("JudgeHand", BindingFlags.Instance | BindingFlags.NonPublic);
		int[][] cases =
		{
			// cards, then {category, rank key, suit key}
			new[] { 0, 15, 30, 45, 9,  0, 13, 0 },  // no pair, ace high
			new[] { 12, 25, 2, 17, 32,  1, 12, 0 },  // pair of kings
			new[] { 52, 11, 2, 17, 32,  1, 11, 0 },  // a joker pairs the highest card
			new[] { 12, 25, 2, 15, 30,  2, 12, 0 },  // two pairs
			new[] { 52, 12, 25, 2, 17,  3, 12, 0 },  // three kings with a joker
			new[] { 1, 15, 29, 43, 5,  4, 5, 0 },  // 2-6
			new[] { 52, 1, 2, 16, 5,  4, 5, 0 },  // 2-6 with a joker for the 5
			new[] { 0, 14, 28, 42, 4,  4, 4, 0 },  // A-2-3-4-5
			new[] { 9, 23, 37, 51, 13,  4, 13, 1 },  // 10-J-Q-K-A, keyed by the ace
			new[] { 0, 2, 4, 6, 9,  5, 13, 0 },  // flush
			new[] { 12, 25, 38, 1, 14,  6, 12, 0 },  // full house
			new[] { 52, 12, 25, 1, 14,  6, 12, 0 },  // two pairs and a joker
			new[] { 12, 25, 38, 51, 1,  7, 12, 0 },  // four kings
			new[] { 52, 53, 25, 38, 1,  7, 12, 1 },  // four kings with two jokers
			new[] { 1, 2, 3, 4, 5,  8, 5, 0 },  // straight flush
			new[] { 12, 25, 38, 51, 52,  9, 12, 0 },  // five of a kind
		};
		foreach (int[] c in cases)
		{
			SetHand(-1.2f, c.Take(5).ToArray());
			Assert.Equal(c.Skip(5), (int[])judge.Invoke(main, new object[] { 0 }));
		}
	}

	[Fact]
	public void TheHigherRankKeyThenTheLowerSuitWinsAndAnExactTieGoesToThePlayer()
	{
		Load("gameii", 4);
		int[][] rounds =
		{
			new[] { 12, 25, 1, 3, 5,  0, 13, 28, 30, 32,  1 },  // kings lose to aces
			new[] { 25, 38, 1, 3, 5,  12, 51, 28, 30, 32,  1 },  // kings of suits 1, 2 lose to 0, 3
			new[] { 0, 14, 2, 3, 52,  13, 1, 15, 16, 53,  0 },  // the same straight to 5 with a joker
		};
		foreach (int[] r in rounds)
		{
			CallUntil(() => GameII_Main.gamef == 5);
			SetHand(-1.2f, r.Take(5).ToArray());
			SetHand(1.2f, r.Skip(5).Take(5).ToArray());
			CallUntil(() => GameII_Main.gamef == 6 && GameII_Main.gamec == 91);
			int winner = r[10], before = GameII_Main.chip[winner];
			Wait(1);
			Assert.True(GameII_Main.chip[winner] > before);
			Assert.Equal(1f, GameObject.Find("CharParent_Hand" + winner).transform.GetChild(0).GetComponent<SpriteRenderer>().color.r);
		}
	}

	[Fact]
	public void TheComputerChangesItsSinglesAndFoldsOnNoPair()
	{
		Load("gameii", 5);
		Until(() => GameII_Main.gamef == 1);
		GameII_Main.turn = GameII_Main.fturn = 1;
		Until(() => GameII_Main.gamef == 2);
		SetHand(1.2f, 12, 25, 1, 3, 5);
		Game_CardCtrl[] dealt = Row(1.2f);
		Until(() => GameII_Main.turn == 0);
		Game_CardCtrl[] drawn = Row(1.2f);
		Assert.Equal(dealt.Take(2), drawn.Take(2));
		Assert.Empty(dealt.Skip(2).Intersect(drawn));

		CallUntil(() => GameII_Main.gamef == 5);
		SetHand(1.2f, 0, 15, 30, 45, 9);
		CallUntil(Labelled);
		Assert.Equal("FOLDED", Text("CharParent_Hand1"));
		Assert.True(GameII_Main.drop[1]);
	}
}
