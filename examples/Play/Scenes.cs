// The host's part, as the Unity editor's scenes would hold it: blank placeholder art, the card and
// font chip prefabs, each scene's objects, and a readout of what is on screen.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Guards Register so that the assets and scene builders are only set up once. Later calls
	/// return at once.
	/// </summary>
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		// TextOf parses the number after the five-character "font_" prefix, so these sprite names
		// must keep that form. The card faces use the same pattern: game_trump_0 to game_trump_53.
		for (int i = 0; i < 128; i++) Resources.Add("Images/font_" + i, new Sprite { name = "font_" + i });
		for (int i = 0; i < 54; i++) Resources.Add("Images/game_trump_" + i, new Sprite { name = "game_trump_" + i });
		Resources.Add("Images/card_back", new Sprite { name = "card_back" });

		// Card prefab: the root holds a Game_CardCtrl and a 0.3 by 0.44 collider. Card_0 holds the
		// back sprite, and Card_1 starts with no sprite. FaceOf and TintOf find these children by
		// name. Resources.Add takes the root out of the scene, so it exists only to be
		// instantiated.
		GameObject card = new GameObject("Card");
		card.AddComponent<Game_CardCtrl>();
		card.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.44f);
		Part("Card_0", 0, 0, card.transform).sprite = (Sprite)Resources.Load("Images/card_back");
		Part("Card_1", 0, 0, card.transform);
		Resources.Add("Prefabs/Card", card);
		GameObject chip = new GameObject("CharChip");
		chip.AddComponent<SpriteRenderer>();
		chip.AddComponent<CharChip>();
		Resources.Add("Prefabs/CharChip", chip);

		Engine.AddScene("logo", () => { Common(); new GameObject("Rogo").AddComponent<RogoTimer>(); });
		Engine.AddScene("title", () =>
		{
			Common();
			new GameObject("Title").AddComponent<Title_ButtonCtrl>();
			Button("button_start", "Button_Start", 0, -0.6f);
			Button("button_stest", "Button_STest", 0, -1.2f);
		});
		Engine.AddScene("lsel", () =>
		{
			Common();
			Part("background", 0, 0, null).gameObject.AddComponent<LSel_ButtonCtrl>();
			Text("CharParent_LSelNC", -0.44f, 2.0f);
			// The seven game buttons reuse the tags in order, so button_gamei carries Button_Start
			// and button_gamevii Button_SPrev. They stand in a column from y 1.4 down to -1.0, 0.4
			// apart.
			string[] names = { "i", "ii", "iii", "iv", "v", "vi", "vii" };
			string[] tags = { "Button_Start", "Button_STest", "Button_BNext", "Button_BPrev", "Button_BPlay", "Button_SNext", "Button_SPrev" };
			for (int i = 0; i < 7; i++) Button("button_game" + names[i], tags[i], 0, 1.4f - i * 0.4f);
			Button("button_ok", "Button_OK", 0, -1.8f);
		});
		Engine.AddScene("stest", () =>
		{
			Common();
			Part("background", 0, 0, null).gameObject.AddComponent<STest_ButtonCtrl>();
			Text("CharParent_STestNC", -0.4f, 2.0f);
			Text("CharParent_BGMNC", -1.2f, 1.0f);
			Text("CharParent_SENC", -1.2f, -0.2f);
			Text("CharParent_BGMTrack", 0.2f, 1.0f);
			Text("CharParent_SETrack", 0.2f, -0.2f);
			Button("button_bnext", "Button_BNext", 0.8f, 0.6f);
			Button("button_bprev", "Button_BPrev", -0.8f, 0.6f);
			Button("button_bplay", "Button_BPlay", 0, 0.6f);
			Button("button_snext", "Button_SNext", 0.8f, -0.6f);
			Button("button_sprev", "Button_SPrev", -0.8f, -0.6f);
			Button("button_splay", "Button_SPlay", 0, -0.6f);
			Button("button_ok", "Button_OK", 0, -1.8f);
		});
		Game<GameI_Main>("gamei", Scores);
		Game<GameII_Main>("gameii", () =>
		{
			Poker();
			Button("button_change", "Button_BNext", -1.05f, -1.85f);
			Button("button_call", "Button_BPrev", -0.35f, -1.85f);
			Button("button_raise", "Button_BPlay", 0.35f, -1.85f);
			Button("button_fold", "Button_SNext", 1.05f, -1.85f);
		});
		Game<GameIII_Main>("gameiii", () =>
		{
			Poker();
			Button("button_call", "Button_BNext", -0.7f, -1.85f);
			Button("button_raise", "Button_BPrev", 0, -1.85f);
			Button("button_fold", "Button_BPlay", 0.7f, -1.85f);
		});
		// Two copies of the card prefab, at x -0.24 and 0.24 (i * 0.48 - 0.24). They are renamed
		// from "Card(Clone)" to DaiCard0 and DaiCard1.
		Game<GameIV_Main>("gameiv", () =>
		{
			Scores();
			for (int i = 0; i < 2; i++)
			{
				GameObject dai = Object.Instantiate((GameObject)Resources.Load("Prefabs/Card"));
				dai.name = "DaiCard" + i;
				dai.transform.position = new Vector3(i * 0.48f - 0.24f, 0, 0);
			}
		});
		Game<GameV_Main>("gamev", () =>
		{
			Text("CharParent_Score0", 1.2f, -1.2f);
			Text("CharParent_Score1", 1.2f, 0.72f);
			Button("button_hit", "Button_BNext", -0.6f, -1.85f);
			Button("button_stand", "Button_BPrev", 0.6f, -1.85f);
		});
		Game<GameVI_Main>("gamevi", Scores);
		Game<GameVII_Main>("gamevii", () => { });
	}

	// Camera, fade, and a SoundManager unless one was kept from the scene before.
	static void Common()
	{
		// Tagged MainCamera so that Camera.main finds it. Engine.Press and Title_ButtonCtrl both
		// convert points through Camera.main.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		SpriteRenderer fade = Part("Fade", 0, 0, null);
		// Every other sprite here keeps sortingOrder 0, so the fade lies above them all.
		fade.sortingOrder = 1000;
		fade.gameObject.AddComponent<FadeChange>();
		// Once a script has kept the SoundManager with DontDestroyOnLoad, it survives the load.
		// Finding it here stops a second one being made, which would leave GameObject.Find picking
		// between two.
		if (GameObject.Find("SoundManager") != null) return;
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager soundM = sound.AddComponent<SoundManager>();
		// Clips bgm_0 to bgm_1 and se_0 to se_7. SoundManager indexes these arrays directly, so
		// any track number outside them throws.
		soundM.bgm = Clips("bgm_", 2);
		soundM.se = Clips("se_", 8);
	}

	/// <summary>
	/// Every game scene gets the common parts and the game's main behaviour on an object named
	/// after its type. It also gets the CountD text at the origin and the retry and end buttons at
	/// y -2.2, then its own parts from more.
	/// </summary>
	static void Game<T>(string scene, Action more) where T : MonoBehaviour, new()
	{
		Engine.AddScene(scene, () =>
		{
			Common();
			new GameObject(typeof(T).Name).AddComponent<T>();
			Text("CharParent_CountD", 0, 0);
			Button("button_retry", "Button_Start", -0.6f, -2.2f);
			Button("button_end", "Button_STest", 0.6f, -2.2f);
			more();
		});
	}

	static void Scores()
	{
		Text("CharParent_Score0NC", -1.5f, 2.2f);
		Text("CharParent_Score0", -1.1f, 2.2f);
		Text("CharParent_Score1NC", 0.3f, 2.2f);
		Text("CharParent_Score1", 0.7f, 2.2f);
	}

	static void Poker()
	{
		for (int i = 0; i < 2; i++)
		{
			// Row 0 is the player's, at y -1.55; row 1 is the computer's, at y 2.2. The hand
			// labels sit at y -0.8 and 0.8 (i * 1.6 - 0.8).
			float y = i == 0 ? -1.55f : 2.2f;
			Text("CharParent_Chip" + i + "NC", -1.5f, y);
			Text("CharParent_Chip" + i, -0.7f, y);
			Text("CharParent_Bet" + i + "NC", 0.3f, y);
			Text("CharParent_Bet" + i, 0.7f, y);
			Text("CharParent_Hand" + i, 0, i * 1.6f - 0.8f);
		}
	}

	static AudioClip[] Clips(string prefix, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = prefix + i };
		return clips;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent, or world
	/// coordinates when parent is null. The parent setter keeps the world position, so assigning
	/// localPosition first would not give that.
	/// </summary>
	static SpriteRenderer Part(string name, float x, float y, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go.AddComponent<SpriteRenderer>();
	}

	static void Text(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<CharParent>();
	}

	static void Button(string name, string tag, float x, float y)
	{
		// The collider is 0.6 by 0.24 and centred on the point, so a click within 0.3 across and
		// 0.12 up or down hits it. OverlapPoint scans from the newest object, so where colliders
		// overlap, the one made later wins.
		GameObject go = Part(name, x, y, null).gameObject;
		go.tag = tag;
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.24f);
	}

	// Presses at a world point for one frame.
	public static void Click(Vector2 at)
	{
		// Input.down is true only during this one frame's Start and Update calls; the frame then
		// clears it.
		Engine.Press(at);
		Engine.Frame();
	}

	// Presses on the active object of that name for one frame.
	public static bool Click(string name)
	{
		// Find skips inactive objects, so a hidden button gives false and nothing is pressed.
		GameObject go = GameObject.Find(name);
		if (go != null) Click(go.transform.position);
		return go != null;
	}

	// Read back from the chips' sprites in the font order of CharParent's table: glyph i is
	// U+0020+i below 65, then U+FF61+i-65.
	public static string TextOf(CharParent cp)
	{
		// Example: font_33 gives 0x20 + 33 = 0x41, 'A'. font_70 gives 0xFF61 + 70 - 65 = 0xFF66. A
		// chip with no sprite gives '?'. A sprite whose name is not font_ plus a number makes
		// int.Parse throw.
		string text = "";
		foreach (Transform chip in cp.transform)
		{
			Sprite sprite = chip.GetComponent<SpriteRenderer>().sprite;
			int i = sprite == null ? -1 : int.Parse(sprite.name.Substring(5));
			text += i < 0 ? '?' : (char)(i < 65 ? 0x20 + i : 0xFF61 + i - 65);
		}
		return text;
	}

	/// <summary>
	/// Throws a NullReferenceException when no active object has that name.
	/// </summary>
	public static string TextOf(string name) { return TextOf(GameObject.Find(name).GetComponent<CharParent>()); }

	// The face when Card_1 sorts above Card_0, else the back.
	public static string FaceOf(Game_CardCtrl card)
	{
		SpriteRenderer back = card.transform.Find("Card_0").GetComponent<SpriteRenderer>();
		SpriteRenderer face = card.transform.Find("Card_1").GetComponent<SpriteRenderer>();
		// If the face sorts on top but has no sprite yet, the result is null.
		return face.sortingOrder > back.sortingOrder ? face.sprite?.name : back.sprite.name;
	}

	// The colour of a card's face.
	public static Color TintOf(Game_CardCtrl card) { return card.transform.Find("Card_1").GetComponent<SpriteRenderer>().color; }

	public static void Show()
	{
		Console.WriteLine("scene " + Engine.sceneName);
		foreach (CharParent cp in Object.FindObjectsOfType<CharParent>())
		{
			Console.WriteLine("text " + cp.gameObject.name + " " + At(cp.transform) + " \"" + TextOf(cp) + "\"");
		}
		foreach (Game_CardCtrl card in Object.FindObjectsOfType<Game_CardCtrl>())
		{
			Color c = TintOf(card);
			// The tint is printed only when r, g or b is below 1; alpha is not looked at.
			string tint = c.r < 1 || c.g < 1 || c.b < 1 ? FormattableString.Invariant($" color {c.r} {c.g} {c.b}") : "";
			Console.WriteLine("card " + At(card.transform) + " " + FaceOf(card) + tint);
		}
		// Every active collider that is not on a card is listed as a button, along with its tag.
		foreach (BoxCollider2D button in Object.FindObjectsOfType<BoxCollider2D>())
		{
			if (button.GetComponent<Game_CardCtrl>() == null) Console.WriteLine("button " + button.gameObject.name + " " + At(button.transform) + " " + button.tag);
		}
		// Common always leaves an active SoundManager in the scene. The track's name is shown only
		// between Play and Stop, as the AudioSource records them.
		AudioSource audio = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		Console.WriteLine("bgm " + (audio.isPlaying ? audio.clip.name : "none"));
	}

	static string At(Transform t)
	{
		// Two decimals in the invariant culture, so the output reads the same under any locale.
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", t.position.x, t.position.y);
	}
}
