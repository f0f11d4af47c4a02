/*
 * Drives the two-pile game through its controls: a selected hand card is clicked onto a pile
 * position, the play is accepted or refused by rank, and the match runs to its end screen. Pile
 * and PileX locate the two centre piles, and Fits mirrors the placing rule so the automated loop
 * only offers moves that fit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameIVTests : Play
{
	static Game_CardCtrl Pile(int p) { return GameObject.Find("DaiCard" + p).GetComponent<Game_CardCtrl>(); }

	/// <summary>
	/// Pile 0 sits at x -0.24 and pile 1 at 0.24, on the row at y 0 where the clicks are aimed.
	/// </summary>
	static float PileX(int p) { return p * 0.48f - 0.24f; }

	/// <summary>
	/// A card fits when either one is a joker (52 or above) or their ranks differ by one with
	/// wrap-around: on a king (12) both a queen (11) and an ace (0) fit, since (12 + 1) % 13 is 0.
	/// </summary>
	static bool Fits(int card, int pile) { return card >= 52 || pile >= 52 || card % 13 == (pile + 1) % 13 || card % 13 == (pile + 12) % 13; }

	[Fact]
	public void AFittingCardIsPlayedAndTheHandRefillsAnotherIsRefused()
	{
		Load("gameiv", 1);
		Until(() => GameIV_Main.gamef == 2);
		Game_CardCtrl[] hand = Row(-1.2f);
		hand[0].num = 5;
		hand[1].num = 9;
		hand[2].num = 52;
		Pile(0).num = 4;
		Pile(1).num = 30;

		// A ten on a five is refused.
		Click(hand[1].gameObject);
		Assert.Equal(0.5f, Scenes.TintOf(hand[1]).b);
		Click(PileX(0), 0);
		Assert.Equal(4, Pile(0).num);
		Assert.Equal(0, GameIV_Main.gamepf[0]);

		// A six on a five is played, and the hand refills from the pile.
		int deck = GameIV_Main.deckc[0];
		Click(hand[0].gameObject);
		Click(PileX(0), 0);
		Assert.Equal(5, Pile(0).num);
		Wait(11);
		Assert.Equal(PileX(0), hand[0].transform.position.x, 3);
		Assert.Equal(0f, hand[0].transform.position.y, 3);
		Wait(11);
		Assert.Equal(deck - 1, GameIV_Main.deckc[0]);
		Assert.Equal((deck - 1).ToString("D2"), Text("CharParent_Score0"));
		Assert.Equal(4, Row(-1.2f).Length);
		Assert.True(FaceUp(Row(-1.2f)[0]));

		// A joker fits any pile.
		Click(hand[2].gameObject);
		Click(PileX(1), 0);
		Assert.Equal(52, Pile(1).num);

		Until(() =>
		{
			if (GameIV_Main.gamef == 2 && GameIV_Main.gamepf[0] == 0)
			{
				foreach (Game_CardCtrl card in Row(-1.2f))
				{
					// Tries pile 0 first; a hand with no fitting card is left for the game to
					// resolve.
					int p = Fits(card.num, Pile(0).num) ? 0 : Fits(card.num, Pile(1).num) ? 1 : -1;
					if (p < 0) continue;
					Click(card.gameObject);
					Click(PileX(p), 0);
					break;
				}
			}
			return GameIV_Main.gamef == 3;
		}, 50000);
		Assert.Contains(Text("CharParent_CountD"), new[] { "YOU WIN!", "YOU LOSE!", "DRAW!" });
		Click("button_end");
		Until(() => Engine.sceneName == "title", 200);
	}

	[Fact]
	public void WhenNoHandCardFitsANewCardIsFlippedOntoEachPile()
	{
		Load("gameiv", 2);
		Until(() => GameIV_Main.gamef == 2);
		Pile(0).num = 0;
		Pile(1).num = 26;
		// Every hand card becomes a seven (6), which fits neither ace pile, so the game has to
		// flip fresh cards onto the piles.
		foreach (Game_CardCtrl card in Row(-1.2f).Concat(Row(1.2f))) card.num = 6;
		int deck = GameIV_Main.deckc[1];
		Wait(1);
		Assert.Equal(0, GameIV_Main.gamef);
		Until(() => GameIV_Main.gamef == 2);
		Assert.Equal(deck - 1, GameIV_Main.deckc[1]);
		Assert.NotEqual(26, Pile(1).num);
	}
}
