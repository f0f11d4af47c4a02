/*
 * Checks what a card and a text show, using the readouts in Scenes. A card copied from the prefab
 * in the title scene shows its back until it is turned to -180 degrees about y, and keeps its face
 * when tinted. A CharParent that is cleared and rewritten before one frame shows only the new
 * text.
 */
using UnityEngine;
using Xunit;

public class CardTests : Play
{
	[Fact]
	public void TheFaceShowsWhenTurnedAndIsTintedFromClr()
	{
		Load("title", 1);
		Game_CardCtrl card = Object.Instantiate((GameObject)Resources.Load("Prefabs/Card")).GetComponent<Game_CardCtrl>();
		card.num = 7;
		Wait(1);
		Assert.Equal("card_back", Scenes.FaceOf(card));
		card.transform.rotation = Quaternion.Euler(0, -180, 0);
		Wait(1);
		Assert.Equal("game_trump_7", Scenes.FaceOf(card));
		card.sl = 300;
		card.clr[2] = 1;
		Wait(1);
		Assert.Equal("game_trump_7", Scenes.FaceOf(card));
		Assert.Equal(0.5f, Scenes.TintOf(card).b);
		card.transform.rotation = Quaternion.Euler(0, 0, 0);
		Wait(1);
		Assert.Equal("card_back", Scenes.FaceOf(card));
	}

	[Fact]
	public void TextClearedAndSetInOneFrameShowsTheNewText()
	{
		Load("lsel", 1);
		CharParent text = GameObject.Find("CharParent_LSelNC").GetComponent<CharParent>();
		text.ClrText();
		text.SetText("GO", 1, 1, 1);
		Wait(1);
		Assert.Equal("GO", Scenes.TextOf(text));
	}
}
