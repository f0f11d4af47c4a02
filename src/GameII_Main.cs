/*
 * Runs a draw poker match between the player and a CPU as a frame-by-frame state machine: gamef
 * picks the phase and gamec counts frames within it, so every animation and delay moves one step
 * per Update call. The phases are countdown (0), deal (1), exchange choice (2), discard and redraw
 * (3), turn banner (4), betting (5), showdown (6) and end menu (7). Per-seat state sits in the
 * static two-element arrays, with 0 for the player and 1 for the CPU, and cardGO holds the
 * player's cards in slots 0-4 and the CPU's in 5-9. NumReset clears the cards and refills the deck
 * before each hand. JudgeHand turns a seat's five cards into a category, rank key and suit key,
 * which the CPU uses to choose its moves and the showdown compares.
 */
using UnityEngine;

public class GameII_Main : MonoBehaviour
{
	/// <summary>
	/// Indexed by JudgeHand's category 0-9; index 10 is shown instead for a seat that folded.
	/// </summary>
	public static string[] b_hs = {"NO PAIR", "1 PAIR", "2 PAIRS", "3 CARDS", "STRAIGHT", "FLUSH", "FULL HOUSE", "4 CARDS", "STR & FLU", "5 CARDS", "FOLDED"};
	
	/// <summary>
	/// gamef is the phase number and gamec the frame countdown inside it; fturn is the seat that is
	/// dealt and bets first in the current hand, turn the seat acting now.
	/// </summary>
	public static int gamef, gamec, round, fturn, turn;
	public static int[] chip = new int[2];
	public static int[] bet = new int[2];
	/// <summary>
	/// For the player raise counts raise clicks, capped at 4, but for the CPU it holds the chips
	/// raised; raisef turns true once a seat has ended a betting action, and drop once it folds.
	/// </summary>
	public static int[] raise = new int[2];
	public static bool[] raisef = new bool[2];
	public static bool[] drop = new bool[2];
	/// <summary>
	/// True while that card number, 0-53, can still be drawn; JudgeHand treats 52 and 53 as jokers.
	/// </summary>
	public static bool[] deckf = new bool[54];
	
	/// <summary>
	/// Indices follow Start: 0 retry, 1 end, 2 change, 3 call, 4 raise, 5 fold.
	/// </summary>
	private GameObject[] btnGO = new GameObject[6];
	/// <summary>
	/// A slot whose card was destroyed reads as null under Unity's object equality, which is how
	/// deals find the first empty slot.
	/// </summary>
	private GameObject[] cardGO = new GameObject[10];
	
	private CharParent[] chipCP = new CharParent[2];
	private CharParent[] betCP = new CharParent[2];
	
	/// <summary>
	/// pbn is the pressed end-menu button (-1 none, 0 retry, 1 end) and pbc the frame countdown for
	/// its blink and exit.
	/// </summary>
	private int pbn, pbc;
	
	private Vector2 tp;
	private Collider2D col;
	private GameObject movcGO;
	/// <summary>
	/// movcGO is the one card being animated; movcV is its per-frame step, a tenth of the way to
	/// its target, so it arrives after ten frames.
	/// </summary>
	private Vector2 movcV;
	
	private SpriteRenderer buttonSR;
	private SoundManager soundM;
	
	void Start()
	{
		GameObject.Find("CharParent_Chip0NC").GetComponent<CharParent>().SetText("YOU CHIP:", 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_Chip1NC").GetComponent<CharParent>().SetText("CPU CHIP:", 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_Bet0NC").GetComponent<CharParent>().SetText("BET:", 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_Bet1NC").GetComponent<CharParent>().SetText("BET:", 1.0f, 1.0f, 1.0f);
		
		btnGO[0] = GameObject.Find("button_retry");
		btnGO[1] = GameObject.Find("button_end");
		btnGO[2] = GameObject.Find("button_change");
		btnGO[3] = GameObject.Find("button_call");
		btnGO[4] = GameObject.Find("button_raise");
		btnGO[5] = GameObject.Find("button_fold");
		
		chipCP[0] = GameObject.Find("CharParent_Chip0").GetComponent<CharParent>();
		chipCP[1] = GameObject.Find("CharParent_Chip1").GetComponent<CharParent>();
		
		betCP[0] = GameObject.Find("CharParent_Bet0").GetComponent<CharParent>();
		betCP[1] = GameObject.Find("CharParent_Bet1").GetComponent<CharParent>();
		
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		
		// All six buttons start hidden; later phases show only the ones the player may use at that
		// moment.
		btnGO[0].SetActive(false);
		btnGO[1].SetActive(false);
		btnGO[2].SetActive(false);
		btnGO[3].SetActive(false);
		btnGO[4].SetActive(false);
		btnGO[5].SetActive(false);
		
		// initf true also sets phase 0 and the 161-frame countdown; no ante is taken until that
		// countdown ends.
		NumReset(true);
		pbn = -1; pbc = 105;
		
		// Update's countdown waits while this flag stays true.
		FadeChange.isFadeIn = true;
	}
	
	/// <summary>
	/// Prepares a hand: with initf it also restarts the match (round 0, 40 chips each, empty bets),
	/// without it each seat pays a one-chip ante. Either way old cards are destroyed, the deck is
	/// refilled and a random seat gets the first turn.
	/// </summary>
	void NumReset(bool initf)
	{
		int i;
		
		if (initf)
		{
			gamef = 0; gamec = 161; round = 0;
			
			for (i = 0; i < 2; i++)
			{
				chip[i] = 40;
				chipCP[i].SetText(chip[i].ToString("D2"), 1.0f, 1.0f, 1.0f);
				bet[i] = 0;
				betCP[i].SetText(bet[i].ToString("D2"), 1.0f, 1.0f, 1.0f);
			}
		}
		
		for (i = 0; i < 10; i++)
		{
			if (cardGO[i]) Destroy(cardGO[i]);
		}
		
		// The int overload of Random.Range excludes its max, so this is 0 or 1.
		fturn = Random.Range(0, 2);
		turn = fturn;
		
		for (i = 0; i < 2; i++)
		{
			raise[i] = 0; raisef[i] = false; drop[i] = false;
		}
		
		for (i = 0; i < 54; i++)
		{
			deckf[i] = true;
		}
		
		if (!initf)
		{
			for (i = 0; i < 2; i++)
			{
				// Ante: one chip moves from each stack into that seat's bet.
				chip[i]--;
				chipCP[i].SetText(chip[i].ToString("D2"), 1.0f, 1.0f, 1.0f);
				bet[i]++;
				betCP[i].SetText(bet[i].ToString("D2"), 1.0f, 1.0f, 1.0f);
			}
		}
	}
	
	void Update()
	{
		int i, di = 0, cdn = 0, winner;
		string txt;
		GameObject handGO, card_gobj;
		
		int[] hand0 = new int[3], hand1 = new int[3];
		int[] cdna = new int[13];
		
		if (gamef == 0)
		{
			// From 161 it shows 3, 2, 1 and START! 40 frames apart, then takes the ante and starts
			// the first deal.
			if (!FadeChange.isFadeIn)
			{
				gamec--;
				
				if (gamec == 160) {soundM.sePlay(0, 0.75f); GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f, 0.0f, 0.0f); GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("3", 0.0f, 0.75f, 0.75f);}
				else if (gamec == 120) {soundM.sePlay(0, 0.75f); GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f, 0.0f, 0.0f); GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("2", 0.0f, 0.75f, 0.75f);}
				else if (gamec == 80) {soundM.sePlay(0, 0.75f); GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f, 0.0f, 0.0f); GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("1", 0.0f, 0.75f, 0.75f);}
				else if (gamec == 40) {soundM.sePlay(1, 0.75f); GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.4f, 0.0f, 0.0f); GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("START!", 0.0f, 0.75f, 0.75f);}
				else if (gamec <= 0) {GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText(); NumReset(false); gamef = 1; gamec = 61;}
			}
		}
		else
		{
			// Phase 1 shows the turn banner at 60 and then deals; phase 4 starts at 46 and only
			// shows the banner at 45 before betting opens.
			if (gamef == 1 || gamef == 4)
			{
				gamec--;
				
				if ((gamef == 1 && gamec == 60) || (gamef == 4 && gamec == 45))
				{
					if (turn == 0)
					{
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f, 0.0f, 0.0f);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOUR TURN", 0.75f, 0.75f, 0.75f);
					}
					else
					{
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.72f, 0.0f, 0.0f);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("CPU'S TURN", 0.75f, 0.75f, 0.75f);
					}
				}
				else if (gamef == 1 && 50 >= gamec && gamec > 0)
				{
					// A card is dealt every 10 frames from 50 to 10, five in all, into the seat's
					// first empty slot. Example: for the player's third card i is 2, so it travels
					// from the deck spot (0.8, 0.08) to x 0.0, y -1.2.
					if (gamec == 50 || gamec == 40 || gamec == 30 || gamec == 20 || gamec == 10)
					{
						soundM.sePlay(3, 0.75f);
						
						// Redraws until an unused number comes up; marking it false keeps it out
						// of later draws this hand.
						do {cdn = Random.Range(0, 54);} while (!deckf[cdn]);
						deckf[cdn] = false;
						
						card_gobj = Resources.Load("Prefabs/Card") as GameObject;
						movcGO = Instantiate(card_gobj);
						
						for (i = 0; i < 5; i++)
						{
							if (!cardGO[turn * 5 + i])
							{
								cardGO[turn * 5 + i] = movcGO;
								break;
							}
						}
						
						movcGO.transform.position = new Vector3(0.8f, 0.08f, 0.0f);
						movcV = new Vector2((i * 0.32f - 0.64f - movcGO.transform.position.x) / 10, (turn * 2.4f - 1.2f - movcGO.transform.position.y) / 10);
						
						movcGO.GetComponent<Game_CardCtrl>().sl = 199;
						movcGO.GetComponent<Game_CardCtrl>().num = cdn;
						movcGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
						movcGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
						movcGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
					}
					
					// These are the frames of each card's tenth and last step; only the player's
					// cards are turned here, by -180 degrees about Y.
					if (gamec == 41 || gamec == 31 || gamec == 21 || gamec == 11 || gamec == 1)
					{
						if (turn == 0)
						{
							movcGO.transform.rotation = Quaternion.Euler(new Vector3(0.0f, -180.0f, 0.0f));
						}
					}
					
					// Runs on every frame of the deal, moving whichever card movcGO points to.
					movcGO.transform.position = new Vector3(movcGO.transform.position.x + movcV.x, movcGO.transform.position.y + movcV.y, 0.0f);
				}
				else if (gamec <= 0)
				{
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
					
					gamef++;
					
					if (turn == 0)
					{
						gamec = 0;
						
						if (gamef == 2)
						{
							btnGO[2].SetActive(true);
						}
						else
						{
							btnGO[3].SetActive(true);
							// Raise shows only before the player's first call this hand and while
							// fewer than 4 raises were made; fold shows only once the CPU's bet is
							// above its one-chip ante.
							if (!raisef[0] && raise[0] < 4) {btnGO[4].SetActive(true);}
							if (bet[1] > 1) {btnGO[5].SetActive(true);}
						}
					}
					else
					{
						gamec = 20;
					}
				}
			}
			else if (gamef == 2)
			{
				// Clicking one of the player's cards flips its clr[2] between 2 and 1; 1 marks the
				// card for exchange, which phase 3 reads.
				if (turn == 0)
				{
					if (Input.GetMouseButtonDown(0))
					{
						tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						col = Physics2D.OverlapPoint(tp);
						
						if (col)
						{
							for (i = 0; i < 5; i++)
							{
								if (col.gameObject == cardGO[i])
								{
									soundM.sePlay(4, 0.75f);
									
									if (cardGO[i].GetComponent<Game_CardCtrl>().clr[2] == 2)
									{
										cardGO[i].GetComponent<Game_CardCtrl>().clr[2] = 1;
									}
									else
									{
										cardGO[i].GetComponent<Game_CardCtrl>().clr[2] = 2;
									}
								}
							}
							
							// Clicking the Button_BNext-tagged object ends the selection; 103 lets
							// phase 3 count the marks on its first frame.
							if (col.gameObject.tag == "Button_BNext")
							{
								btnGO[2].SetActive(false);
								
								gamef = 3; gamec = 103;
							}
						}
					}
				}
				else
				{
					gamec--;
					
					// Unless the CPU holds a straight, flush, full house, straight flush or five
					// cards, it marks every non-joker card whose rank appears once. Example:
					// K,K,4,7,2 is one pair, so 4, 7 and 2 are marked and the kings kept.
					if (gamec == 0)
					{
						hand1 = JudgeHand(1);
						if (hand1[0] != 4 && hand1[0] != 5 && hand1[0] != 6 && hand1[0] != 8 && hand1[0] != 9)
						{
							for (i = 0; i < 13; i++) {cdna[i] = 0;}
							
							for (i = 0; i < 5; i++)
							{
								if (cardGO[5 + i].GetComponent<Game_CardCtrl>().num < 52)
								{
									cdna[cardGO[5 + i].GetComponent<Game_CardCtrl>().num % 13]++;
								}
							}
							
							for (i = 0; i < 5; i++)
							{
								if (cdna[cardGO[5 + i].GetComponent<Game_CardCtrl>().num % 13] < 2 && cardGO[5 + i].GetComponent<Game_CardCtrl>().num < 52)
								{
									cardGO[5 + i].GetComponent<Game_CardCtrl>().clr[2] = 1;
								}
							}
						}
						
						gamef = 3; gamec = 103;
					}
				}
			}
			else if (gamef == 3)
			{
				// Returns the marked cards to the deck, then deals replacements, sizing gamec to
				// the number of cards so no frames sit idle.
				gamec--;
				
				if (gamec == 102)
				{
					di = 0;
					
					for (i = 0; i < 5; i++)
					{
						if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().clr[2] == 1)
						{
							di++;
						}
					}
					
					// Example: 2 marked cards give 72, so the next frame is 71 and the removals
					// run 71-62 and 61-52; with none, 52 goes straight to the refill count.
					gamec = di * 10 + 52;
				}
				else if (101 >= gamec && gamec > 51)
				{
					// Each removal takes the first slot still marked and clears its mark, so the
					// next removal finds the next card.
					if (gamec == 101 || gamec == 91 || gamec == 81 || gamec == 71 || gamec == 61)
					{
						soundM.sePlay(3, 0.75f);
						
						for (i = 0; i < 5; i++)
						{
							if (cardGO[turn * 5 + i] && cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().clr[2] == 1)
							{
								movcGO = cardGO[turn * 5 + i]; break;
							}
						}
						
						movcGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
						movcV = new Vector2((0.8f - movcGO.transform.position.x) / 10, (0.08f - movcGO.transform.position.y) / 10);
					}
					
					movcGO.transform.position = new Vector3(movcGO.transform.position.x + movcV.x, movcGO.transform.position.y + movcV.y, 0.0f);
					
					// After ten steps the card sits on the deck spot; its number goes back to the
					// deck, so the refill may draw it again, and the slot reads null once Destroy
					// takes effect.
					if (gamec == 92 || gamec == 82 || gamec == 72 || gamec == 62 || gamec == 52)
					{
						deckf[movcGO.GetComponent<Game_CardCtrl>().num] = true;
						Destroy(movcGO);
					}
				}
				else if (gamec == 51)
				{
					di = 0;
					
					for (i = 0; i < 5; i++)
					{
						if (cardGO[turn * 5 + i] == null)
						{
							di++;
						}
					}
					
					// Empty slots are counted on the frame after the last Destroy, when they read
					// as null. Example: 2 empty slots give 21, so cards are dealt at 20 and 10 and
					// land by 1.
					gamec = di * 10 + 1;
				}
				else if (50 >= gamec && gamec > 0)
				{
					// Same dealing and turning as in phase 1, filling the emptied slots in order.
					if (gamec == 50 || gamec == 40 || gamec == 30 || gamec == 20 || gamec == 10)
					{
						soundM.sePlay(3, 0.75f);
						
						do {cdn = Random.Range(0, 54);} while (!deckf[cdn]);
						deckf[cdn] = false;
						
						card_gobj = Resources.Load("Prefabs/Card") as GameObject;
						movcGO = Instantiate(card_gobj);
						
						for (i = 0; i < 5; i++)
						{
							if (!cardGO[turn * 5 + i])
							{
								cardGO[turn * 5 + i] = movcGO;
								break;
							}
						}
						
						movcGO.transform.position = new Vector3(0.8f, 0.08f, 0.0f);
						movcV = new Vector2((i * 0.32f - 0.64f - movcGO.transform.position.x) / 10, (turn * 2.4f - 1.2f - movcGO.transform.position.y) / 10);
						
						movcGO.GetComponent<Game_CardCtrl>().sl = 199;
						movcGO.GetComponent<Game_CardCtrl>().num = cdn;
						movcGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
						movcGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
						movcGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
					}
					
					if (gamec == 41 || gamec == 31 || gamec == 21 || gamec == 11 || gamec == 1)
					{
						if (turn == 0)
						{
							movcGO.transform.rotation = Quaternion.Euler(new Vector3(0.0f, -180.0f, 0.0f));
						}
					}
					
					movcGO.transform.position = new Vector3(movcGO.transform.position.x + movcV.x, movcGO.transform.position.y + movcV.y, 0.0f);
				}
				else if (gamec <= 0)
				{
					// Once both seats have exchanged, turn is back at fturn and betting opens with
					// the banner; otherwise the other seat's deal starts.
					turn = (turn + 1) % 2;
					
					if (turn == fturn)
					{
						gamef = 4; gamec = 46;
					}
					else
					{
						gamef = 1; gamec = 61;
					}
				}
			}
			else if (gamef == 5)
			{
				if (turn == 0)
				{
					if (Input.GetMouseButtonDown(0))
					{
						tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						col = Physics2D.OverlapPoint(tp);
						
						if (col)
						{
							// Button_BPrev-tagged object: call, which matches the CPU's bet and
							// ends the player's action.
							if (col.gameObject.tag == "Button_BPrev")
							{
								soundM.sePlay(5, 0.75f);
								
								btnGO[3].SetActive(false);
								btnGO[4].SetActive(false);
								btnGO[5].SetActive(false);
								
								// Moves chips one at a time until the bets are equal; nothing
								// moves when the player already matches.
								while (bet[0] < bet[1])
								{
									chip[0] -= 1; bet[0] += 1;
								}
								
								chipCP[0].SetText(chip[0].ToString("D2"), 1.0f, 1.0f, 1.0f);
								betCP[0].SetText(bet[0].ToString("D2"), 1.0f, 1.0f, 1.0f);
								
								raisef[0] = true;
								
								// Showdown follows a fold, or both seats having acted with equal
								// bets; otherwise the CPU gets the turn through the phase 4
								// banner.
								if (drop[0] || drop[1] || raisef[0] && raisef[1] && bet[0] == bet[1])
								{
									gamef = 6; gamec = 216;
								}
								else
								{
									turn = 1;
									gamef = 4; gamec = 46;
								}
							}
							
							// Button_BPlay-tagged object: raise. It matches the bet and adds one
							// chip but keeps the turn, so the player can raise up to 4 times
							// before calling; fold is hidden from then on.
							if (col.gameObject.tag == "Button_BPlay")
							{
								soundM.sePlay(5, 0.75f);
								
								while (bet[0] < bet[1])
								{
									chip[0] -= 1; bet[0] += 1;
								}
								
								raise[0]++;
								
								chip[0]--;
								chipCP[0].SetText(chip[0].ToString("D2"), 1.0f, 1.0f, 1.0f);
								bet[0]++;
								betCP[0].SetText(bet[0].ToString("D2"), 1.0f, 1.0f, 1.0f);
								
								if (raise[0] >= 4) {btnGO[4].SetActive(false);}
								btnGO[5].SetActive(false);
							}
							
							// Button_SNext-tagged object: fold, which goes straight to the
							// showdown.
							if (col.gameObject.tag == "Button_SNext")
							{
								soundM.sePlay(2, 0.75f);
								
								btnGO[3].SetActive(false);
								btnGO[4].SetActive(false);
								btnGO[5].SetActive(false);
								
								drop[0] = true;
								
								gamef = 6; gamec = 216;
							}
						}
					}
				}
				else
				{
					// After the 20-frame delay the CPU folds with no pair; otherwise it matches
					// the player's bet and may raise.
					gamec--;
					
					if (gamec == 0)
					{
						hand1 = JudgeHand(1);
						
						if (hand1[0] == 0)
						{
							soundM.sePlay(2, 0.75f);
							
							drop[1] = true;
							
							gamef = 6; gamec = 216;
						}
						else
						{
							soundM.sePlay(5, 0.75f);
							
							while (bet[1] < bet[0])
							{
								chip[1]--; bet[1]++;
							}
							
							// On its first action the CPU raises a random 0-4 chips; after that it
							// only calls.
							if (raisef[1])
							{
								raise[1] = 0;
							}
							else
							{
								raise[1] = Random.Range(0, 5);
							}
							
							chip[1] -= raise[1];
							chipCP[1].SetText(chip[1].ToString("D2"), 1.0f, 1.0f, 1.0f);
							bet[1] += raise[1];
							betCP[1].SetText(bet[1].ToString("D2"), 1.0f, 1.0f, 1.0f);
							
							raisef[1] = true;
							
							if (drop[0] || drop[1] || raisef[0] && raisef[1] && bet[0] == bet[1])
							{
								gamef = 6; gamec = 216;
							}
							else
							{
								turn = 0;
								gamef = 4; gamec = 46;
							}
						}
					}
				}
			}
			else if (gamef == 6)
			{
				// From 216 the CPU's cards are turned 15 frames apart, at 90 the result is shown
				// and paid, and at 0 the next hand or the end menu follows.
				gamec--;
				
				if (gamec == 185 || gamec == 170 || gamec == 155 || gamec == 140 || gamec == 125)
				{
					soundM.sePlay(3, 0.75f);
					
					// Maps 185, 170, 155, 140, 125 to slots 5 to 9; for 185, (185-125)/15 is 4,
					// giving slot 5.
					cardGO[4 - (gamec - 125) / 15 + 5].transform.rotation = Quaternion.Euler(new Vector3(0.0f, -180.0f, 0.0f));
				}
				else if (gamec == 90)
				{
					soundM.sePlay(1, 0.75f);
					
					hand0 = JudgeHand(0);
					hand1 = JudgeHand(1);
					
					// A fold decides first; otherwise the higher category wins, then the higher
					// rank key.
					if (!drop[0] && drop[1])
					{
						winner = 0;
					}
					else if (drop[0] && !drop[1])
					{
						winner = 1;
					}
					else if (hand0[0] == hand1[0])
					{
						if (hand0[1] == hand1[1])
						{
							// Same category and same rank key: the lower suit key wins, and an
							// exact tie goes to the player (winner 0).
							if (hand0[2] <= hand1[2])
							{
								winner = 0;
							}
							else
							{
								winner = 1;
							}
						}
						else if (hand0[1] > hand1[1])
						{
							winner = 0;
						}
						else
						{
							winner = 1;
						}
					}
					else if (hand0[0] > hand1[0])
					{
						winner = 0;
					}
					else
					{
						winner = 1;
					}
					
					for (i = 0; i < 2; i++)
					{
						if (i == 0)
						{
							if (drop[i])
							{
								txt = b_hs[10];
							}
							else
							{
								txt = b_hs[hand0[0]];
							}
						}
						else
						{
							if (drop[i])
							{
								txt = b_hs[10];
							}
							else
							{
								txt = b_hs[hand1[0]];
							}
						}
						
						handGO = GameObject.Find("CharParent_Hand" + i.ToString());
						// Shifts the text left 0.08 per character after the first, so "FLUSH" sits
						// at x -0.32; the player's line is at y -0.8, the CPU's at 0.8.
						handGO.transform.position = new Vector3((txt.Length - 1) * -0.08f, i * 1.6f - 0.8f, 0.0f);
						
						if (winner == i)
						{
							handGO.GetComponent<CharParent>().SetText(txt, 1.0f, 1.0f, 0.75f);
						}
						else
						{
							handGO.GetComponent<CharParent>().SetText(txt, 0.75f, 0.75f, 0.75f);
						}
					}
					
					// The winner takes both bets, on a fold as well.
					chip[winner] += bet[0] + bet[1];
					chipCP[winner].SetText(chip[winner].ToString("D2"), 1.0f, 1.0f, 1.0f);
					
					for (i = 0; i < 2; i++)
					{
						bet[i] = 0;
						betCP[i].SetText(bet[i].ToString("D2"), 1.0f, 1.0f, 1.0f);
					}
				}
				else if (gamec <= 0)
				{
					for (i = 0; i < 2; i++)
					{
						GameObject.Find("CharParent_Hand" + i.ToString()).GetComponent<CharParent>().ClrText();
					}
					
					round++;
					
					// The match ends after 10 hands or when either stack falls below 9 chips, and
					// the larger stack decides the result.
					if (round >= 10 || chip[0] < 9 || chip[1] < 9)
					{
						if (chip[0] == chip[1])
						{
							GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.32f, 0.24f, 0.0f);
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("DRAW!", 0.0f, 0.75f, 0.75f);
							
							soundM.bgmPlay(0, 0.5f);
						}
						else if (chip[0] > chip[1])
						{
							GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.56f, 0.24f, 0.0f);
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!", 0.75f, 0.75f, 0.0f);
							
							soundM.bgmPlay(0, 0.5f);
						}
						else
						{
							GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f, 0.24f, 0.0f);
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!", 0.75f, 0.0f, 0.75f);
							
							soundM.bgmPlay(1, 0.5f);
						}
						
						btnGO[0].SetActive(true);
						btnGO[1].SetActive(true);
						
						// Rearms the end-menu click handling for phase 7.
						pbn = -1; pbc = 105;
						
						gamef = 7;
					}
					else
					{
						NumReset(false);
						
						gamef = 1; gamec = 61;
					}
				}
			}
			else if (gamef == 7)
			{
				// Waits for a click on Button_Start (retry) or Button_STest (end), keeping the
				// button's sprite so it can blink.
				if (pbn == -1)
				{
					if (Input.GetMouseButtonDown(0))
					{
						tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						col = Physics2D.OverlapPoint(tp);
						
						if (col)
						{
							if (col.gameObject.tag == "Button_Start")
							{
								buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
								soundM.sePlay(1, 0.75f);
								pbn = 0;
							}
							
							if (col.gameObject.tag == "Button_STest")
							{
								buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
								soundM.sePlay(2, 0.75f);
								pbn = 1;
							}
						}
					}
				}
				else
				{
					pbc--;
					
					// From 104 down to 46 the button turns grey when (pbc-45)%10 is 9 and white
					// when it is 4, switching every 5 frames: grey at 104, white at 99, grey at
					// 94.
					if (pbc > 45)
					{
						if ((pbc - 45) % 10 == 9)
						{
							buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
						}
						else if ((pbc - 45) % 10 == 4)
						{
							buttonSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
						}
					}
					else if (pbc == 45)
					{
						// Retry restarts the match in phase 0 and resets pbc to 105, so the scene
						// load below runs only for end, which starts the fade-out and counts 45
						// more frames.
						if (pbn == 0)
						{
							btnGO[0].SetActive(false);
							btnGO[1].SetActive(false);
							
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
							
							pbn = -1; pbc = 105; gamef = 0; NumReset(true);
						}
						else
						{
							FadeChange.isFadeOut = true;
						}
					}
					else if (pbc <= 0)
					{
						// Keeps SoundManager alive across the scene load and stops its music
						// before loading "title".
						DontDestroyOnLoad(GameObject.Find("SoundManager"));
						soundM.bgmStop();
						Application.LoadLevel("title");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Scores the given seat's five cards as {category 0-9, rank key, suit key}. The parameter
	/// hides the static turn, so it judges the seat passed in, not the one acting. Ranks are num %
	/// 13 and suits num / 13, with rank 0 counted as 13, the highest; numbers 52 and up are jokers.
	/// Among equal ranks the lower suit key is kept, and 4 means no real card.
	/// </summary>
	int[] JudgeHand(int turn)
	{
		int i, j, k;
		int jokers = 0;
		bool[] groupf = new bool[13];
		
		int hand = 0, hand_c = 0, hand_s = 0;
		// cdna counts ranks 0-12 with jokers in 13; cdns counts suits 0-3 with jokers in 4.
		int[] cdna = new int[14];
		int[] cdns = new int[5];
		int pn_e = 0, pn_c = 0, pn_s = 4, hn_e = 0, hn_c = 0, hn_s = 4;
		bool straightf = false, flushf = false;
		int straight_c = 0, straight_s = 4, flush_c = 0, flush_s = 4;
		
		for (i = 0; i < 14; i++) {cdna[i] = 0;}
		for (i = 0; i < 5; i++) {cdns[i] = 0;}
		
		for (i = 0; i < 5; i++)
		{
			if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num < 52)
			{
				cdna[cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13]++;
				cdns[cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13]++;
			}
			else
			{
				cdna[13]++;
				cdns[4]++;
			}
		}
		
		flushf = false;
		for (i = 0; i < 4; i++)
		{
			// A flush is any one suit whose count plus the jokers makes 5.
			if (cdns[i] + cdns[4] == 5) {flushf = true; break;}
		}
		if (flushf)
		{
			// The flush key is the highest real card, rank 0 as 13, with the lowest suit among
			// equal ranks.
			flush_c = 0; flush_s = 4;
			for (i = 0; i < 5; i++)
			{
				if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num < 52)
				{
					if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 == 0)
					{
						if (flush_c < 13 || flush_c == 13 && flush_s > Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13)) {flush_c = 13; flush_s = Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13);}
					}
					else
					{
						if (flush_c < cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 || flush_c == cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 && flush_s > Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13)) {flush_c = cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13; flush_s = Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13);}
					}
				}
				else
				{
					// A joker only sets the key while nothing better is held. flush_c is never
					// below 0, so this only fires on an exact 0 with a suit key above 4.
					if (flush_c < 0 || flush_c == 0 && flush_s > 4) {flush_c = 0; flush_s = 4;}
				}
			}
		}
		
		// Straight windows start at ranks 9 down to 0, so the highest one that fits is taken. The
		// window at 9 is 9..12 plus 0 through the % 13 wrap, which gives 10-J-Q-K-A. Jokers fill
		// ranks with a zero count; any other count except 1 breaks the window.
		for (i = 9; i >= 0; i--)
		{
			straightf = true;
			jokers = cdna[13];
			
			for (j = 0; j < 5; j++)
			{
				if (jokers > 0 && cdna[(i + j) % 13] == 0)
				{
					jokers--;
				}
				else if (cdna[(i + j) % 13] != 1)
				{
					straightf = false;
					break;
				}
			}
			
			if (straightf)
			{
				// straight_c is the top rank of the window. The suit key stays 4 unless a real card
				// holds that rank.
				straight_c = i + 4; straight_s = 4;
				for (j = 0; j < 5; j++)
				{
					if (cardGO[turn * 5 + j].GetComponent<Game_CardCtrl>().num < 52 && straight_c % 13 == cardGO[turn * 5 + j].GetComponent<Game_CardCtrl>().num % 13)
					{
						straight_s = Mathf.FloorToInt(cardGO[turn * 5 + j].GetComponent<Game_CardCtrl>().num / 13);
					}
				}
				break;
			}
		}
		
		// pn_* track pairs (count, rank key, lowest suit) and hn_* the largest bigger group, where
		// hn_e is its size minus 2.
		pn_e = 0; pn_c = 0; pn_s = 4; hn_e = 0; hn_c = 0; hn_s = 4;
		
		for (i = 0; i < 13; i++) {groupf[i] = false;}
		jokers = cdna[13];
		
		// Finds groups from the largest size down. All jokers join only the first, largest group
		// found, because the jokers count is cleared after that match. Example: joker plus K,K,4,7
		// makes three kings.
		for (i = 5; i >= 2; i--)
		{
			// j runs 13 down to 1 and j % 13 turns 13 into rank 0, so ranks are visited highest
			// first with rank 0 on top.
			for (j = 13; j >= 1; j--)
			{
				// groupf keeps a rank matched at a larger size from matching again at a smaller
				// one. Example: Q,Q and a joker match at size 3; without the mark the two real
				// queens would count again as a pair at size 2.
				if (cdna[j % 13] + jokers == i && !groupf[j % 13])
				{
					if (i == 2)
					{
						pn_e++;
						if (pn_c < j)
						{
							pn_c = j;
							
							for (k = 0; k < 5; k++)
							{
								// Keeps the lowest suit among the real cards of this rank.
								if (cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num < 52 && j % 13 == cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num % 13 && pn_s > Mathf.FloorToInt(cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num / 13))
								{
									pn_s = Mathf.FloorToInt(cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num / 13);
								}
							}
						}
					}
					else
					{
						hn_e = i - 2;
						if (hn_c < j)
						{
							hn_c = j;
							
							for (k = 0; k < 5; k++)
							{
								if (cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num < 52 && j % 13 == cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num % 13 && hn_s > Mathf.FloorToInt(cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num / 13))
								{
									hn_s = Mathf.FloorToInt(cardGO[turn * 5 + k].GetComponent<Game_CardCtrl>().num / 13);
								}
							}
						}
					}
					
					groupf[j % 13] = true;
					jokers = 0;
				}
			}
		}
		
		// Categories are taken strongest first, and a straight flush uses the flush key, not
		// straight_c.
		if (straightf)
		{
			if (flushf)
			{
				hand = 8; hand_c = flush_c; hand_s = flush_s;
			}
			else
			{
				hand = 4; hand_c = straight_c; hand_s = straight_s;
			}
		}
		else if (flushf)
		{
			hand = 5; hand_c = flush_c; hand_s = flush_s;
		}
		else if (hn_e == 3)
		{
			hand = 9; hand_c = hn_c; hand_s = hn_s;
		}
		else if (hn_e == 2)
		{
			hand = 7; hand_c = hn_c; hand_s = hn_s;
		}
		else if (hn_e == 1)
		{
			if (pn_e == 1)
			{
				// Example: joker, K,K,4,4 make three kings, since the joker joins the higher pair,
				// plus a pair of 4s: a full house keyed on the kings.
				hand = 6; hand_c = hn_c; hand_s = hn_s;
			}
			else
			{
				hand = 3; hand_c = hn_c; hand_s = hn_s;
			}
		}
		else if (pn_e == 2)
		{
			hand = 2; hand_c = pn_c; hand_s = pn_s;
		}
		else if (pn_e == 1)
		{
			hand = 1; hand_c = pn_c; hand_s = pn_s;
		}
		else
		{
			// With no group, straight or flush, the key is the highest real card, rank 0 as 13.
			hand = 0; hand_c = 0; hand_s = 4;
			
			for (i = 0; i < 5; i++)
			{
				if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num < 52)
				{
					if (cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 == 0)
					{
						if (hand_c < 13 || hand_c == 13 && hand_s > Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13)) {hand_c = 13; hand_s = Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13);}
					}
					else
					{
						if (hand_c < cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 || hand_c == cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13 && hand_s > Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13)) {hand_c = cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num % 13; hand_s = Mathf.FloorToInt(cardGO[turn * 5 + i].GetComponent<Game_CardCtrl>().num / 13);}
					}
				}
				else
				{
					if (hand_c < 0 || hand_c == 0 && hand_s > 4) {hand_c = 0; hand_s = 4;}
				}
			}
		}
		
		return new int[] {hand, hand_c, hand_s};
	}
}
