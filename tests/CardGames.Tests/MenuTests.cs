/*
 * Checks the timing and routing of the menu scenes: the logo's fade, the title and game-select
 * buttons, and the sound test's track stepping and playback. Each scene change is expected one
 * frame after the fade is full.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// The alpha of the Fade sprite: 0 is clear and 1 fully covers the screen.
	/// </summary>
	static float Fade() { return GameObject.Find("Fade").GetComponent<SpriteRenderer>().color.a; }

	[Fact]
	public void LogoFadesInAndOutThenLoadsTheTitleAtFrame240()
	{
		Load("logo", 1);
		Wait(30);
		Assert.False(FadeChange.isFadeIn);
		Assert.Equal(0, Fade());
		// Load already ran one frame, so 1 + 30 + 208 puts this check on frame 239 and the title
		// on frame 240.
		Wait(208);
		Assert.Equal(1, Fade());
		Assert.Equal("logo", Engine.sceneName);
		Wait(1);
		Assert.Equal("title", Engine.sceneName);
	}

	[Fact]
	public void TitleButtonsBlinkFadeAndOpenTheGameSelectOrTheSoundTest()
	{
		Load("title", 1);
		GameObject sound = GameObject.Find("SoundManager");
		Click("button_start");
		Assert.Contains("oneshot se_1", Heard());
		Wait(1);
		Assert.Equal(0.5f, GameObject.Find("button_start").GetComponent<SpriteRenderer>().color.r);
		// One frame after the click plus 103 more makes 104 frames on the title; the scene changes
		// on the 105th, which matches the 105-frame waits below.
		Wait(103);
		Assert.Equal(1, Fade());
		Assert.Equal("title", Engine.sceneName);
		Wait(1);
		Assert.Equal("lsel", Engine.sceneName);
		Assert.Same(sound, GameObject.Find("SoundManager"));

		Load("title", 1);
		Click("button_stest");
		Wait(105);
		Assert.Equal("stest", Engine.sceneName);
	}

	[Theory]
	[InlineData("button_gamei", "gamei")]
	[InlineData("button_gameii", "gameii")]
	[InlineData("button_gameiii", "gameiii")]
	[InlineData("button_gameiv", "gameiv")]
	[InlineData("button_gamev", "gamev")]
	[InlineData("button_gamevi", "gamevi")]
	[InlineData("button_gamevii", "gamevii")]
	[InlineData("button_ok", "title")]
	public void GameSelectLoadsTheChosenScene(string button, string scene)
	{
		Load("lsel", 1);
		Assert.Equal("GAME SELECT", Text("CharParent_LSelNC"));
		Click(button);
		Wait(104);
		Assert.Equal("lsel", Engine.sceneName);
		Wait(1);
		Assert.Equal(scene, Engine.sceneName);
	}

	[Fact]
	public void SoundTestStepsWrapsAndPlaysTheChosenTracks()
	{
		Load("stest", 1);
		Assert.Equal("00", Text("CharParent_BGMTrack"));
		Click("button_bprev");
		// Stepping back from 00 wraps to the last track, 02.
		Assert.Equal("02", Text("CharParent_BGMTrack"));
		Click("button_bnext");
		Click("button_bnext");
		Assert.Equal("01", Text("CharParent_BGMTrack"));
		// Clears earlier output so that only this click's lines are read.
		Heard();
		Click("button_bplay");
		Assert.Contains("play bgm_0 loop", Heard());
		Click("button_bprev");
		Click("button_bplay");
		Assert.Contains("stop bgm_0", Heard());

		Click("button_sprev");
		Assert.Equal("07", Text("CharParent_SETrack"));
		Click("button_splay");
		Assert.Contains("oneshot se_7", Heard());
		Click("button_snext");
		Click("button_snext");
		// From 07, the last sound effect, two steps forward wrap through 00 to 01.
		Assert.Equal("01", Text("CharParent_SETrack"));

		Click("button_ok");
		Assert.Contains("oneshot se_2", Heard());
		Wait(105);
		Assert.Equal("title", Engine.sceneName);
	}
}
