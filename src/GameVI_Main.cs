/*
 * Runs a turn-based scoring game in which 54 cards are laid out in random order and the player and
 * an opponent that picks at random take turns revealing one card. Each revealed card adds its
 * value to that side's score until none are left. gamef selects the phase (0 countdown, 1 turn
 * banner, 2 choosing, 3 reveal and scoring, 4 result buttons), and gamec counts frames within it.
 * cardGO is indexed by card number rather than by table position, and cardc counts the cards still
 * in play.
 */
using UnityEngine;

public class GameVI_Main : MonoBehaviour {
	public static int gamef;
	public static int gamec;
	/// <summary>
	/// Cards still on the table; the round ends when this reaches 0.
	/// </summary>
	public static int cardc;
	/// <summary>
	/// Running totals, index 0 for the player and 1 for the opponent.
	/// </summary>
	public static int[] score = new int[2];
	public static int turn;
	private GameObject[] btnGO = new GameObject[2];
	/// <summary>
	/// Indexed by card number 0–53, not by table position.
	/// </summary>
	private GameObject[] cardGO = new GameObject[54];
	private CharParent[] scoreCP = new CharParent[2];
	private int pbn;
	private int pbc;
	private Vector2 tp;
	private Collider2D col;
	private GameObject selcGO;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	// Use this for initialization
	void Start () {
		GameObject.Find ("CharParent_Score0NC").GetComponent<CharParent> ().SetText ("YOU:", 1.0f, 1.0f, 1.0f);
		GameObject.Find ("CharParent_Score1NC").GetComponent<CharParent> ().SetText ("CPU:", 1.0f, 1.0f, 1.0f);
		
		btnGO[0] = GameObject.Find ("button_retry");
		btnGO[1] = GameObject.Find ("button_end");
		scoreCP [0] = GameObject.Find ("CharParent_Score0").GetComponent<CharParent>();
		scoreCP [1] = GameObject.Find ("CharParent_Score1").GetComponent<CharParent>();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
		
		btnGO [0].SetActive (false);
		btnGO [1].SetActive (false);
		
		NumReset ();

		pbn = -1;
		pbc = 105;
		FadeChange.isFadeIn = true;
	}

	// NumReset
	private void NumReset () {
		int s = 0;
		int i = 0;
		bool[] dealt = new bool[54];
		
		for (s = 0; s < 54; s++) {
			if (cardGO [s] != null) {
				Destroy (cardGO [s]);
			}
		}
		
		s = 0;
		// Rejection sampling: s is the next table position and i a random card number not yet
		// placed. For s=9 the card lands at (-0.32, 1.20), and rows run downward from 1.68.
		while (s < 54) {
			i = Random.Range (0, 54);
			if (!dealt [i]) {
				dealt [i] = true;
				GameObject gob = Instantiate (Resources.Load ("Prefabs/Card")) as GameObject;
				cardGO [i] = gob;
				gob.transform.position = new Vector3 (s % 7 * 0.32f - 0.96f, Mathf.FloorToInt (s / 7) * -0.48f + 1.68f, 0.0f);
				gob.GetComponent<Game_CardCtrl> ().sl = 199;
				gob.GetComponent<Game_CardCtrl> ().num = i;
				gob.GetComponent<Game_CardCtrl> ().clr [0] = 2;
				gob.GetComponent<Game_CardCtrl> ().clr [1] = 2;
				gob.GetComponent<Game_CardCtrl> ().clr [2] = 2;
				s++;
			}
		}
		
		gamef = 0;
		gamec = 161;
		cardc = 54;
		turn = Random.Range (0, 2);
		
		for (s = 0; s < 2; s++) {
			score [s] = 0;
			// "D3" pads to three digits, so 7 shows as "007".
			scoreCP [s].SetText (score [s].ToString ("D3"), 1.0f, 1.0f, 1.0f);
		}
	}

	// Update is called once per frame
	void Update () {
		int s;
		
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
					selcGO = null;
					gamef = 1;
					// 46 frames, so the turn banner appears at 45 and clears at 0.
					gamec = 46;
				}
			}
		} else if (gamef == 1) {
			gamec--;
			if (gamec == 45) {
				if (turn == 0) {
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.64f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("YOUR TURN", 0.75f, 0.75f, 0.75f);
				} else {
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.72f, 0.0f, 0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("CPU'S TURN", 0.75f, 0.75f, 0.75f);
				}
			} else if (gamec <= 0) {
				GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
				gamef = 2;
				if (turn == 0) {
					// 0 makes the player phase wait for a click; 20 is the opponent's delay before
					// it picks.
					gamec = 0;
				} else {
					gamec = 20;
				}
			}
		} else if (gamef == 2) {
			if (turn == 0) {
				if (Input.GetMouseButtonDown (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					col = Physics2D.OverlapPoint (tp);
					if (col != null) {
						soundM.sePlay (4, 0.75f);
						// The clicked object becomes the selection and is turned to -180 on y.
						selcGO = col.gameObject;
						selcGO.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
						gamef = 3;
						gamec = 21;
					}
				}
			} else {
				gamec--;
				if (gamec == 0) {
					soundM.sePlay (4, 0.75f);
					// Destroyed cards compare equal to null under Unity's == overload, so the
					// retry skips cards already taken.
					do {
						s = Random.Range (0, 54);
					} while (cardGO [s] == null);
					selcGO = cardGO [s];
					selcGO.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, -180.0f, 0.0f));
					gamef = 3;
					gamec = 21;
				}
			}
		} else if (gamef == 3) {
			gamec--;
			if (gamec == 20) {
				// Numbers 52 and 53 play sound 1 as they are revealed.
				if (selcGO.GetComponent<Game_CardCtrl> ().num >= 52) {
					soundM.sePlay (1, 0.75f);
				}
			} else if (gamec <= 0) {
				// Destroy takes effect at the end of the frame, so the component reads below still
				// work.
				Destroy (selcGO);
				if (selcGO.GetComponent<Game_CardCtrl> ().num < 52) {
					// Numbers below 52 score num%13+1 (25 gives 13); 52 and 53 score 20.
					score[turn] += selcGO.GetComponent<Game_CardCtrl> ().num % 13 + 1;
				} else {
					score[turn] += 20;
				}
				scoreCP [turn].SetText (score [turn].ToString ("D3"), 1.0f, 1.0f, 1.0f);
				cardc--;
				// Turns alternate after every card, whoever scored.
				turn = (turn + 1) % 2;
				selcGO = null;
				
				if (cardc <= 0) {
					// Ties show DRAW; otherwise the higher total decides.
					if (score [0] == score [1]) {
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.32f, 0.24f, 0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("DRAW!", 0.00f, 0.75f, 0.75f);
						soundM.bgmPlay (0, 0.5f);
					} else if (score [0] > score [1]) {
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.56f, 0.24f, 0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("YOU WIN!", 0.75f, 0.75f, 0.00f);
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
					gamef = 4;
				} else {
					gamef = 1;
					gamec = 46;
				}
			}
		} else if (gamef == 4) {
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
				// Same press sequence as the other game: a 10-frame blink from 104 to 46, the
				// action at 45, then the title scene at 0 if End was chosen.
				pbc--;
				if (pbc > 45) {
					if ((pbc - 45) % 10 == 9) {
						buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
					} else if ((pbc - 45) % 10 == 4) {
						buttonSR.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					}
				} else if (pbc == 45) {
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
					DontDestroyOnLoad (GameObject.Find ("SoundManager"));
					soundM.bgmStop ();
					Application.LoadLevel ("title");
				}
			}
		}
	}
}
