using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads examples/Play's scenes afresh, runs frames, presses where a player would, and reads what
// is on screen and what the speaker played.
public abstract class Play
{
	readonly StringWriter speaker = new StringWriter();

	protected Play()
	{
		Scenes.Register();
		Console.SetOut(speaker);
	}

	// The scene and its first frame, with nothing kept from before.
	protected static void Load(string scene, int seed)
	{
		GameObject kept = GameObject.Find("SoundManager");
		if (kept != null) Object.Destroy(kept);
		FadeChange.isFadeOut = false;
		UnityEngine.Random.InitState(seed);
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	// Runs frames until the condition holds, at most max.
	protected static void Until(Func<bool> done, int max = 5000)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < max, "gave up waiting in " + Engine.sceneName);
			Engine.Frame();
		}
	}

	// Poker: plays on, changing nothing and calling, until done.
	protected static void CallUntil(Func<bool> done, int max = 5000)
	{
		Until(() =>
		{
			if (done()) return true;
			if (Active("button_change")) Click("button_change");
			else if (Active("button_call")) Click("button_call");
			return done();
		}, max);
	}

	protected static void Click(string name) { Assert.True(Scenes.Click(name), name + " is not active"); }

	protected static void Click(GameObject go) { Scenes.Click(go.transform.position); }

	protected static void Click(float x, float y) { Scenes.Click(new Vector2(x, y)); }

	// The end screen's text for these scores or chips.
	protected static string Result(int you, int cpu) { return you > cpu ? "YOU WIN!" : you < cpu ? "YOU LOSE!" : "DRAW!"; }

	protected static string Text(string name) { return Scenes.TextOf(name); }

	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	// What the speaker printed since the last call.
	protected string Heard()
	{
		string s = speaker.ToString();
		speaker.GetStringBuilder().Clear();
		return s;
	}

	protected static Game_CardCtrl[] Cards() { return Object.FindObjectsOfType<Game_CardCtrl>(); }

	// Waits for the next card made and gives it a number before the script reads it.
	protected static void NextCard(int num)
	{
		int count = Cards().Length;
		Until(() => Cards().Length > count);
		Cards().Last().num = num;
	}

	// The cards at height y, by x; a card on the move is in none.
	protected static Game_CardCtrl[] Row(float y)
	{
		return Cards().Where(c => Math.Abs(c.transform.position.y - y) < 0.01f).OrderBy(c => c.transform.position.x).ToArray();
	}

	protected static Game_CardCtrl CardAt(float x, float y)
	{
		return Cards().Single(c => Math.Abs(c.transform.position.x - x) < 0.01f && Math.Abs(c.transform.position.y - y) < 0.01f);
	}

	protected static bool FaceUp(Game_CardCtrl card) { return Scenes.FaceOf(card) != "card_back"; }
}
