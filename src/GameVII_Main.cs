/*
 * Runs a two-player game of discarding matching-rank pairs against an opponent that draws at
 * random, as a frame-counted state machine inside Update. gamef selects the phase (0 countdown, 1
 * deal, 2 and 5 pair discard, 3 choosing a card to draw, 4 moving the drawn card, 6 result
 * buttons), and gamec counts frames within that phase, so every handover sets both. Both hands
 * live in cardGO: hand 0 uses slots 0–52 and hand 1 uses 53–105. After each removal a hand is
 * packed back from its first slot, and it is laid out seven cards per row. NumReset must run
 * before each round, because it clears the cards and refills deckf.
 */
using UnityEngine;

public class GameVII_Main : MonoBehaviour {
	public static int gamef;
	public static int gamec;
	/// <summary>
	/// One flag per card number 0–52; a flag is true while that number has not been dealt.
	/// </summary>
	public static bool[] deckf = new bool[53];
	private GameObject[] movcGO = new GameObject[2];
	private Vector2[] movcV = new Vector2[2];
	private GameObject[] btnGO = new GameObject[2];
	private GameObject[] cardGO = new GameObject[106];
	/// <summary>
	/// The hand dealt first; it also discards first and draws first.
	/// </summary>
	public static int fturn;
	public static int turn;
	/// <summary>
	/// -1 until a result button is hit, then 0 for the Button_Start tag and 1 for Button_STest.
	/// </summary>
	private int pbn;
	/// <summary>
	/// Frames left in the button press sequence, counted down from 105.
	/// </summary>
	private int pbc;
	private Vector2 tp;
	private Collider2D col;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;
	
	// Use this for initialization
	void Start () {
		// The buttons are looked up before they are hidden, because GameObject.Find does not
		// return inactive objects.
		btnGO[0] = GameObject.Find ("button_retry");
		btnGO[1] = GameObject.Find ("button_end");
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		
		btnGO [0].SetActive (false);
		btnGO [1].SetActive (false);
		
		NumReset ();
		
		pbn = -1;
		pbc = 105;
		FadeChange.isFadeIn = true;
	}

	// NumReset
	private void NumReset () {
		for (int s = 0; s < 106; s++) {
			if (cardGO [s] != null) {
				Destroy (cardGO [s]);
			}
		}
		
		gamef = 0;
		// Starting at 161 means the first decrement lands on 160 and shows "3" at once; the later
		// marks come every 40 frames.
		gamec = 161;
		// The integer form of Random.Range excludes its upper bound, so this gives 0 or 1.
		fturn = Random.Range (0, 2);
		turn = fturn;

		for (int s = 0; s < 53; s++) {
			deckf[s] = true;
		}
	}

	// Update is called once per frame
	void Update () {
		int i, j, k, s;
		int a = 0;
		bool pairf = false;
		
		if (gamef == 0) {
			if (FadeChange.isFadeIn == false) {
				gamec--;
				if (gamec == 160) {
					soundM.sePlay (0, 0.75f);
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("3", 0.00f, 0.75f, 0.75f);
				} else if (gamec == 120) {
					soundM.sePlay (0, 0.75f);
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("2", 0.00f, 0.75f, 0.75f);
				} else if (gamec == 80) {
					soundM.sePlay (0, 0.75f);
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("1", 0.00f, 0.75f, 0.75f);
				} else if (gamec == 40) {
					soundM.sePlay (1, 0.75f);
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.40f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("START!", 0.00f, 0.75f, 0.75f);
				} else if (gamec <= 0) {
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
					gamef = 1;
					// With 136 the first hand gets 27 cards, one on each gamec divisible by 5 from
					// 135 down to 5.
					gamec = 136;
				}
			}
		} else if (gamef == 1) {
			gamec--;
			if (gamec > 0) {
				// Each card gets five frames: spawned at 135, it steps on frames 135, 134, 133,
				// 132 and 131, then the next card appears at 130.
				if (gamec % 5 == 0) {
					soundM.sePlay (3, 0.75f);
					do {
						// Rejection draw of an undealt number; the two passes deal 27 + 26 = 53,
						// so every number is used exactly once.
						s = Random.Range (0, 53);
					} while (!deckf[s]);
					deckf [s] = false;
					GameObject gob = Instantiate (Resources.Load ("Prefabs/Card")) as GameObject;
					// a becomes the first empty slot of the current hand, and the same index fixes
					// the card's layout position.
					for (a = 0; a < 53; a++) {
						if (cardGO [turn * 53 + a] == null) {
							cardGO [turn * 53 + a] = gob;
							break;
						}
					}
					movcGO [0] = gob;
					gob.transform.position = new Vector3 (0.8f, 0.08f, 0.0f);
					// The step is one fifth of the way to slot a: x = a%7*0.32-0.96, y = turn*2.08
					// + row*0.48 - 1.76; for a=9 in hand 0 the target is (-0.32, -1.28).
					movcV [0] = new Vector2 ((a % 7 * 0.32f - 0.96f - gob.transform.position.x) / 5.0f, (turn * 2.08f + Mathf.FloorToInt (a / 7) * 0.48f - 1.76f - gob.transform.position.y) / 5.0f);
					gob.GetComponent<Game_CardCtrl> ().sl = 199;
					gob.GetComponent<Game_CardCtrl> ().num = s;
					gob.GetComponent<Game_CardCtrl> ().clr [0] = 2;
					gob.GetComponent<Game_CardCtrl> ().clr [1] = 2;
					gob.GetComponent<Game_CardCtrl> ().clr [2] = 2;
				}
				// gamec%5==1 is the frame of a card's fifth step, so hand-0 cards turn to -180 on
				// y as they land.
				if (gamec % 5 == 1 && turn == 0) {
					movcGO [0].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
				}
				movcGO [0].transform.position = new Vector3 (
					movcGO [0].transform.position.x + movcV [0].x,
					movcGO [0].transform.position.y + movcV [0].y,
					0.0f
				);
				
			} else if (gamec <= 0) {
				// After the first hand, turn flips and the second hand gets 131 (26 cards, 130
				// down to 5); when turn comes back to fturn, discarding starts with fturn's hand.
				turn = (turn + 1) % 2;
				if (turn == fturn) {
					gamef = 2;
					gamec = 31;
				} else {
					gamef = 1;
					gamec = 131;
				}
			}
		} else if (gamef == 2 || gamef == 5) {
			gamec--;
			if (gamec > 0) {
				// The scan runs once at frame 30 and takes only the first matching pair. Numbers
				// below 52 match on num%13 (3 and 16 both give 3), and 52 never pairs.
				if (gamec == 30) {
					pairf = false;
					for (i = 0; i <53; i++) {
						if (cardGO [turn * 53 + i] == null) {
							continue;
						}
						for (j = i + 1; j < 53; j++) {
							if (cardGO [turn * 53 + j] == null) {
								continue;
							}
							if (cardGO [turn * 53 + i].GetComponent<Game_CardCtrl> ().num < 52
								&& cardGO [turn * 53 + j].GetComponent<Game_CardCtrl> ().num < 52
								&& cardGO [turn * 53 + i].GetComponent<Game_CardCtrl> ().num % 13
								== cardGO [turn * 53 + j].GetComponent<Game_CardCtrl> ().num % 13
							) {
								movcGO [0] = cardGO [turn * 53 + i];
								movcGO [1] = cardGO [turn * 53 + j];
								// Each step is a tenth of the distance and is applied on frames 10
								// to 1, so the pair ends at (-0.96,0) and (-0.64,0) and is
								// destroyed on frame 1.
								movcV [0] = new Vector2 ((-0.96f - movcGO [0].transform.position.x) / 10.0f, (0.0f - movcGO [0].transform.position.y) / 10.0f);
								movcV [1] = new Vector2 ((-0.64f - movcGO [1].transform.position.x) / 10.0f, (0.0f - movcGO [1].transform.position.y) / 10.0f);

								movcGO [0].GetComponent<Game_CardCtrl> ().sl = 202;
								movcGO [1].GetComponent<Game_CardCtrl> ().sl = 202;
								movcGO [0].GetComponent<Game_CardCtrl> ().clr [2] = 1;
								movcGO [1].GetComponent<Game_CardCtrl> ().clr [2] = 1;
								for (k = 0; k < 2; k++) {
									movcGO [k].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
								}
								pairf = true;
								break;
							}
						}
						if (pairf) {
							break;
						}
					}
					if (!pairf) {
						// Hands are kept packed, so an empty slot 0 means this hand has no cards
						// left.
						if (cardGO [turn * 53] == null) {
							if (turn == 0) {
								GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.56f, 0.24f, 0.0f);
								GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("YOU WIN!", 0.75f, 0.75f, 0.00f);
								// The first card of hand 1 is turned to -180, as the player's
								// cards are.
								cardGO [53].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
								soundM.bgmPlay (0, 0.5f);
							} else {
								GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.64f, 0.24f, 0.0f);
								GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("YOU LOSE!", 0.75f, 0.00f, 0.75f);
								soundM.bgmPlay (1, 0.5f);
							}
							btnGO [0].SetActive (true);
							btnGO [1].SetActive (true);
							
							pbn = -1;
							pbc = 105;
							gamef = 6;
						} else {
							turn = (turn + 1) % 2;
							// In the opening discard (gamef 2) the other hand discards next. Once
							// turn is back to fturn, or after a draw (gamef 5), the hand whose
							// turn it now is draws. gamec 0 means wait for a click; 20 is the
							// opponent's delay.
							if (gamef == 2 && turn != fturn) {
								gamef = 2;
								gamec = 31;
							} else {
								gamef = 3;
								if (turn == 0) {
									gamec = 0;
								} else {
									gamec = 20;
								}
							}
						}
					}
				}
				// gamef is tested again because the scan above may have just left this phase.
				if (gamef == 2 || gamef == 5) {
					if (gamec <= 10 && gamec > 0) {
						if (gamec == 10) {
							soundM.sePlay (3, 0.75f);
						}
						for (i = 0; i < 2; i++) {
							movcGO [i].transform.position = new Vector3 (
								movcGO [i].transform.position.x + movcV [i].x,
								movcGO [i].transform.position.y + movcV [i].y,
								0.0f
							);
						}
						if (gamec == 1) {
							for (i = 0; i < 2; i++) {
								Destroy (movcGO [i]);
							}
						}
					}
				}
			} else if (gamec <= 0) {
				// Closes the two gaps left by the destroyed pair, one per pass of k. Each pass
				// shifts every card after the first empty slot down one, repositions it and clears
				// slot 52. gamec 31 then rescans for another pair.
				for (k = 0; k < 2; k++) {
					for (i = 0; i < 52; i++) {
						if (cardGO [turn * 53 + i] == null) {
							for (j = i; j < 52; j++) {
								cardGO [turn * 53 + j] = cardGO [turn * 53 + j + 1];
								if (cardGO [turn * 53 + j] != null) {
									cardGO [turn * 53 + j].transform.position = new Vector3 (j % 7 * 0.32f - 0.96f, turn * 2.08f + Mathf.FloorToInt (j / 7) * 0.48f - 1.76f, 0.0f);
								}
							}
							cardGO [turn * 53 + 52] = null;
							break;
						}
					}
				}
				gamec = 31;
			}
		} else if (gamef == 3) {
			if (turn == 0) {
				if (Input.GetMouseButtonDown (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					col = Physics2D.OverlapPoint (tp);
					if (col != null) {
						// Only a collider that belongs to a card in hand 1 starts a draw.
						for (a = 0; a < 53; a++) {
							if (col.gameObject == cardGO [53 + a]) {
								soundM.sePlay (4, 0.75f);
								movcGO [0] = cardGO [53 + a];
								gamef = 4;
								gamec = 31;
							}
						}
					}
				}
			} else {
				gamec--;
				if (gamec == 0) {
					soundM.sePlay (4, 0.75f);
					do {
						// The opponent picks a random slot of hand 0, retrying until the slot
						// holds a card.
						s = Random.Range (0, 53);
					} while (cardGO [s] == null);
					movcGO [0] = cardGO [s];
					gamef = 4;
					gamec = 31;
				}
			}
		} else if (gamef == 4) {
			gamec--;
			if (gamec > 0) {
				if (gamec == 30) {
					// The drawn card travels over 30 frames to slot 0's position in the drawer's
					// hand. It is turned to -180 at the start if hand 0 draws, or reset to
					// rotation 0 at the end if hand 1 draws. sl is 202 while it moves and back to
					// 199 when it lands.
					movcV [0] = new Vector2 ((-0.96f - movcGO [0].transform.position.x) / 30.0f, (turn * 2.08f - 1.76f - movcGO [0].transform.position.y) / 30.0f);
					movcGO [0].GetComponent<Game_CardCtrl> ().sl = 202;
					if (turn == 0) {
						movcGO [0].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
					}
				}
				if (gamec == 1) {
					movcGO [0].GetComponent<Game_CardCtrl> ().sl = 199;
					if (turn != 0) {
						movcGO [0].transform.rotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, 0.0f));
					}
				}
				movcGO [0].transform.position = new Vector3 (
					movcGO [0].transform.position.x + movcV [0].x,
					movcGO [0].transform.position.y + movcV [0].y,
					0.0f
				);
			} else if (gamec <= 0) {
				// Removes the card from the giving hand, then shifts later cards down over each
				// gap.
				for (a = 0; a < 53; a++) {
					if (cardGO [(turn + 1) % 2 * 53 + a] == movcGO [0]) {
						cardGO [(turn + 1) % 2 * 53 + a] = null;
						break;
					}
				}
				for (a = 0; a < 52; a++) {
					if (cardGO [(turn + 1) % 2 * 53 + a] == null) {
						for (i = a; i < 52; i++) {
							cardGO [(turn + 1) % 2 * 53 + i] = cardGO [(turn + 1) % 2 * 53 + i + 1];
							if (cardGO [(turn + 1) % 2 * 53 + i] != null) {
								cardGO [(turn + 1) % 2 * 53 + i].transform.position = new Vector3 (i % 7 * 0.32f - 0.96f, (turn + 1) % 2 * 2.08f + Mathf.FloorToInt (i / 7) * 0.48f - 1.76f, 0.0f);
							}
						}
						cardGO [(turn + 1) % 2 * 53 + 52] = null;
					}
				}
				// a ends as the drawer's card count (its first empty slot), so s, drawn from 0 to
				// a inclusive, can also fall after the last card.
				for (a = 0; a < 52; a++) {
					if (cardGO [turn * 53 + a] == null) {
						break;
					}
				}
				s = Random.Range (0, a + 1);
				// Shifting from the top down moves each card before its slot is overwritten. With
				// four cards and s=2, slots 3 and 2 move to 4 and 3, and the drawn card takes slot
				// 2.
				for (a = 51; a >= s; a--) {
					cardGO [turn * 53 + a + 1] = cardGO [turn * 53 + a];
					cardGO [turn * 53 + a] = null;
					if (cardGO [turn * 53 + a + 1] != null) {
						cardGO [turn * 53 + a + 1].transform.position = new Vector3 ((a + 1) % 7 * 0.32f - 0.96f, turn * 2.08f + Mathf.FloorToInt ((a + 1) / 7) * 0.48f - 1.76f, 0.0f);
					}
				}
				cardGO [turn * 53 + s] = movcGO [0];
				cardGO [turn * 53 + s].transform.position = new Vector3 (s % 7 * 0.32f - 0.96f, turn * 2.08f + Mathf.FloorToInt (s / 7) * 0.48f - 1.76f, 0.0f);
				// Phase 5 lets the drawer discard any pair the new card made.
				gamef = 5;
				gamec = 31;
			}
		} else if (gamef == 6) {
			if (pbn == -1) {
				if (Input.GetMouseButtonDown (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					col = Physics2D.OverlapPoint (tp);
					if (col != null) {
						if (col.gameObject.tag == "Button_Start") {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
							soundM.sePlay (1, 0.75f);
							pbn = 0;
						}
						if (col.gameObject.tag == "Button_STest") {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
							soundM.sePlay (2, 0.75f);
							pbn = 1;
						}
					}
				}
			} else {
				pbc--;
				// Between 104 and 46 the button turns grey when (pbc-45)%10 is 9 and white when it
				// is 4, so it blinks every 10 frames: grey at 104, white at 99, and so on.
				if (pbc > 45) {
					if ((pbc - 45) % 10 == 9) {
						buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					} else if ((pbc - 45) % 10 == 4) {
						buttonSR.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					}
				} else if (pbc == 45) {
					// Retry restarts at the countdown in this scene. End starts the fade and uses
					// the remaining 45 frames before loading the title scene.
					if (pbn == 0) {
						btnGO [0].SetActive (false);
						btnGO [1].SetActive (false);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
						pbn = -1;
						pbc = 105;
						gamef = 0;
						NumReset ();
					} else {
						FadeChange.isFadeOut = true;
					}
				} else if (pbc <= 0) {
					// SoundManager is kept across the scene load.
					DontDestroyOnLoad (GameObject.Find ("SoundManager"));
					soundM.bgmStop ();
					Application.LoadLevel ("title");
				}
			}
		}
	}
}
