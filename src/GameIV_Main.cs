/*
 * Runs a real-time two-sided card game between the mouse-driven player (index 0) and a computer
 * opponent (index 1), as a frame-counted state machine in Update. NumReset builds two 27-card
 * decks and deals four-card hands. gamef then steps through a countdown (0), a flip of one card
 * per side onto two center piles (1), simultaneous play (2), and a result screen with retry and
 * end buttons (3). cardGO slots 0–3 hold the player's hand, 4–7 the opponent's, 8–9 the pile cards
 * on the table, and 10–11 scene objects whose num holds each pile's current value.
 */
using UnityEngine;

public class GameIV_Main : MonoBehaviour {
	/// <summary>
	/// Per-side action phase during play: 0 idle, 1 moving a played card to a pile, 2 drawing a
	/// card into the hand.
	/// </summary>
	public  static          int[]     gamepf         = new int[2];
	/// <summary>
	/// Per-side frame counter for the phase in gamepf; for the opponent it is also the think timer
	/// while idle.
	/// </summary>
	public  static          int[]     gamepc         = new int[2];
	/// <summary>
	/// Pile (0 or 1) that the side's played card is moving to.
	/// </summary>
	public  static          int[]     target         = new int[2];
	/// <summary>
	/// Cards left in each side's deck, shown as that side's score.
	/// </summary>
	public  static          int[]     deckc          = new int[2];
	/// <summary>
	/// deckf[n,d] is true while card index d is still in side n's deck.
	/// </summary>
	public  static          bool[,]   deckf          = new bool[2,54];
	/// <summary>
	/// gamef is the game phase; gamec is its frame counter.
	/// </summary>
	public  static          int       gamef;
	public  static          int       gamec;
	/// <summary>
	/// Set whenever a side becomes idle after landing or drawing a card. It makes the stalemate
	/// check in phase 2 run once, when both sides are idle.
	/// </summary>
	public  static          bool      restandf;
	/// <summary>
	/// Result button pressed: -1 none, 0 retry, 1 end; pbc counts frames after the press.
	/// </summary>
	private                 int       pbn;
	private                 int       pbc;
	private                 Vector2   tp;
	private                 Collider2D col;
	private                 SpriteRenderer buttonSR;
	private                 SoundManager soundM;
	/// <summary>
	/// selcGO is the card each side has chosen; movcGO and movcV are the card being animated and
	/// its per-frame step.
	/// </summary>
	private                 GameObject[] selcGO          = new GameObject[2];
	private                 GameObject[] movcGO          = new GameObject[2];
	private                 Vector2[]    movcV           = new Vector2[2];
	private                 GameObject[] btnGO           = new GameObject[2];
	private                 GameObject[] cardGO          = new GameObject[12];
	private                 CharParent[] scoreCP         = new CharParent[2];

	void Start() {
		GameObject.Find("CharParent_Score0NC").GetComponent<CharParent>().SetText("YOU" , 1.0f, 1.0f, 1.0f);
		GameObject.Find("CharParent_Score1NC").GetComponent<CharParent>().SetText("CPU" , 1.0f, 1.0f, 1.0f);
		btnGO[0]     = GameObject.Find("button_retry");
		btnGO[1]     = GameObject.Find("button_end");
		scoreCP[0]   = GameObject.Find("CharParent_Score0").GetComponent<CharParent>();
		scoreCP[1]   = GameObject.Find("CharParent_Score1").GetComponent<CharParent>();
		cardGO[10]   = GameObject.Find("DaiCard0");
		cardGO[11]   = GameObject.Find("DaiCard1");
		soundM       = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		btnGO[0].SetActive( false );
		btnGO[1].SetActive( false );
		NumReset();
		pbn          = -1;
		pbc          = 105;
		// The phase 0 countdown only advances once isFadeIn reads false.
		FadeChange.isFadeIn = true;
	}

	void NumReset() {
		int n;
		int i;
		int d          = 0;
		// Picks which side receives which half of the card set.
		int p          = Random.Range(0,2);

		// Only slots 0–9 are recreated; 10 and 11 are scene objects found in Start and reused
		// across rounds.
		for(n=0;n<10;n++) {
			if( cardGO[n] != null ) {
				Destroy( cardGO[n] );
			}
		}
		gamef          = 0;
		gamec          = 161;
		restandf       = false;
		for(n=0;n<2;n++) {
			gamepf[n]   = 0;
			gamepc[n]   = 0;
			target[n]   = 0;
			deckc[n]    = 27;
			// Side p's deck is indices 0–12, 39–51 and 52, which is 27 cards. The other side gets
			// the complement, 13–38 and 53, also 27, so the decks never share an index.
			for(i=0;i<13;i++) {
				deckf[n,i   ] = true;
				deckf[n,i+13] = false;
				deckf[n,i+26] = false;
				deckf[n,i+39] = true;
			}
			deckf[n,52]   = true;
			deckf[n,53]   = false;
			if( n != p ) {
				for(i=0;i<54;i++) {
					deckf[n,i] = !deckf[n,i];
				}
			}
		}
		for(n=0;n<2;n++) {
			for(i=0;i<4;i++) {
				if( deckc[n] > 0 ) {
					// Rejection sampling redraws until it hits an index still in the deck; the
					// deckc check ensures one remains.
					do {
						d          = Random.Range(0,54);
					} while( !deckf[n,d] );
					deckf[n,d]   = false;
					GameObject tmpGO  = Resources.Load("Prefabs/Card") as GameObject;
					GameObject setGO  = GameObject.Instantiate( tmpGO );
					cardGO[n*4+i]     = setGO;
					// x = i*0.48 - 0.72 gives -0.72, -0.24, 0.24, 0.72; y is -1.2 for the player
					// and 1.2 for the opponent. Draws in phase 2 aim at the same layout.
					setGO.transform.position = new Vector3( i*0.48f - 0.48f*1.5f, n*2.4f - 1.2f,  0.0f );
					setGO.GetComponent<Game_CardCtrl>().sl = 199;
					setGO.GetComponent<Game_CardCtrl>().num = d;
					setGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
					setGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
					setGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
					setGO.transform.rotation = Quaternion.Euler( new Vector3(0.0f, -180.0f, 0.0f) );
					deckc[n]--;
				}
			}
		}
		for(n=0;n<2;n++) {
			// After the deal both show "23"; D2 pads, so 5 would show "05".
			scoreCP[n].SetText(deckc[n].ToString("D2"), 1.0f, 1.0f, 1.0f);
		}
	}

	void Update() {
		int n,i,j;
		int d          = 0;
		bool fitf      = false;
		if( gamef == 0 ) {
			if( !FadeChange.isFadeIn ) {
				// Starting from 161, the digits 3, 2 and 1 appear at 160, 120 and 80, 40 frames
				// apart. START! appears at 40 and play begins at 0.
				gamec--;
				if( gamec == 160 ) {
					soundM.sePlay(0, 0.75f);
					GameObject.Find("CharParent_CountD").transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("3" , 0.0f, 0.75f, 0.75f);
				} else if( gamec == 120 ) {
					soundM.sePlay(0, 0.75f);
					GameObject.Find("CharParent_CountD").transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("2" , 0.0f, 0.75f, 0.75f);
				} else if( gamec == 80 ) {
					soundM.sePlay(0, 0.75f);
					GameObject.Find("CharParent_CountD").transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("1" , 0.0f, 0.75f, 0.75f);
				} else if( gamec == 40 ) {
					soundM.sePlay(1, 0.75f);
					GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.40f, 0.0f, 0.0f );
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("START!" , 0.0f, 0.75f, 0.75f);
				} else if( gamec <= 0 ) {
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
					gamef = 1;
					// 11 is decremented to 10 on the next frame, where the flip happens.
					gamec = 11;
				}
			}
		} else if( gamef == 1 ) {
			gamec--;
			if( gamec > 0 ) {
				// Each side sends a card toward its own pile: the top of its deck, or a random
				// hand card if the deck is empty. The pile value in slot n+10 changes at once,
				// before the card lands.
				if( gamec == 10 ) {
					soundM.sePlay(3, 0.75f);
					for(n=0;n<2;n++) {
						if( deckc[n] > 0 ) {
							do {
								d          = Random.Range(0,54);
							} while( !deckf[n,d] );
							deckf[n,d]      = false;
							GameObject tmpGO  = Resources.Load("Prefabs/Card") as GameObject;
							GameObject setGO  = GameObject.Instantiate( tmpGO );
							movcGO[n]         = setGO;
							setGO.transform.position = new Vector3( n*1.6f - 0.8f, 0.08f,  0.0f );
							// The step is a tenth of the distance, and the card moves on frames 10
							// down to 1, so it lands exactly on the pile. For side 0 the pile is x
							// -0.24, y 0; from x -0.8 the step is 0.056 per frame.
							movcV[n]          = new Vector2( (n*0.48f - 0.24f - setGO.transform.position.x)/10.0f, (0.0f - setGO.transform.position.y)/10.0f );
							setGO.GetComponent<Game_CardCtrl>().sl = 202;
							setGO.GetComponent<Game_CardCtrl>().num = d;
							setGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
							setGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
							setGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
							cardGO[n+10].GetComponent<Game_CardCtrl>().num = setGO.GetComponent<Game_CardCtrl>().num;
							deckc[n]--;	scoreCP[n].SetText(deckc[n].ToString("D2"), 1.0f, 1.0f, 1.0f);
						} else {
							do {
								d          = Random.Range(0,4);
							} while( cardGO[n*4+d] == null );
							movcGO[n]         = cardGO[n*4+d];
							cardGO[n*4+d]     = null;
							movcV[n]          = new Vector2( (n*0.48f - 0.24f - movcGO[n].transform.position.x)/10.0f, (0.0f - movcGO[n].transform.position.y)/10.0f );
							movcGO[n].GetComponent<Game_CardCtrl>().sl = 202;
							movcGO[n].GetComponent<Game_CardCtrl>().clr[2] = 2;
							cardGO[n+10].GetComponent<Game_CardCtrl>().num = movcGO[n].GetComponent<Game_CardCtrl>().num;
						}
					}
				}
				// On the last moving frame, the previous pile card is destroyed and the arriving
				// card takes its slot.
				if( gamec == 1 ) {
					for(n=0;n<2;n++) {
						if( cardGO[n+8] != null ) {
							Destroy( cardGO[n+8] );
						}
						cardGO[n+8]       = movcGO[n];
						movcGO[n].GetComponent<Game_CardCtrl>().sl = 199;
						movcGO[n].transform.rotation = Quaternion.Euler( new Vector3(0.0f, -180.0f, 0.0f) );
					}
				}
				for(n=0;n<2;n++) {
					movcGO[n].transform.position = new Vector3( movcGO[n].transform.position.x + movcV[n].x , movcGO[n].transform.position.y + movcV[n].y,  0.0f );
				}
			} else if( gamec <= 0 ) {
					// After a flip, empty hands decide the game: both empty is a draw, only the
					// player's empty is a win, and only the opponent's empty is a loss. Otherwise
					// play starts.
					if( cardGO[0] == null && cardGO[1] == null && cardGO[2] == null && cardGO[3] == null ) {
						if( cardGO[4] == null && cardGO[5] == null && cardGO[6] == null && cardGO[7] == null ) {
							GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.32f, 0.24f,  0.0f );
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("DRAW!" , 0.0f, 0.75f, 0.75f);
						} else {
							GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.56f, 0.24f,  0.0f );
							GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!" , 0.75f, 0.75f, 0.0f);
						}
						soundM.bgmPlay(0, 0.5f);
						btnGO[0].SetActive(true);
						btnGO[1].SetActive(true);
						pbn          = -1;
						pbc          = 105;
						gamef        = 3;
					} else if( cardGO[4] == null && cardGO[5] == null && cardGO[6] == null && cardGO[7] == null ) {
						GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.64f, 0.24f,  0.0f );
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!" , 0.75f, 0.0f, 0.75f);
						soundM.bgmPlay(1, 0.5f);
						btnGO[0].SetActive(true);
						btnGO[1].SetActive(true);
						pbn          = -1;
						pbc          = 105;
						gamef        = 3;
					} else {
						restandf     = true;
						for(n=0;n<2;n++) {
							gamepf[n]    = 0;
							if( n==0 ) {
								gamepc[n]    = 0;
							} else {
								// Opponent reaction delay of 45 to 135 frames; the int overload
								// excludes the upper bound.
								gamepc[n]    = Random.Range(45,136);
							}
						}
						gamef        = 2;
						gamec        =  0;
					}
			}
		} else if( gamef == 2 ) {
			// Stalemate check. A card fits a pile when its rank (num % 13) is one above or below
			// the pile's rank, with 12 and 0 adjacent, or when either num is 52 or more. If no
			// hand card on either side fits either pile, play returns to phase 0 to count down and
			// flip again.
			if( restandf && gamepf[0] == 0 && gamepf[1] == 0 ) {
				fitf       = false;
				for(n=0;n<2;n++) {
					for(i=0;i<4;i++) {
						if( cardGO[n*4+i] == null ) {
							continue;
						}
						for(j=0;j<2;j++) {
							if( cardGO[n*4+i].GetComponent<Game_CardCtrl>().num >= 52 ||
								cardGO[j+10].GetComponent<Game_CardCtrl>().num >= 52 ||
								cardGO[n*4+i].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[j+10].GetComponent<Game_CardCtrl>().num+ 1) %13) ||
								cardGO[n*4+i].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[j+10].GetComponent<Game_CardCtrl>().num+12) %13) ) {
								fitf  = true;
								break;
							}
						}
						if( fitf ) {
							break;
						}
					}
					if( fitf ) {
						break;
					}
				}
				if( !fitf ) {
					gamef    = 0;
					gamec    = 161;
				}
				restandf = false;
			}
			for(n=0;n<2;n++) {
				// The player's counter runs only while acting; the opponent's always runs.
				if( n!=0 || gamepf[n] != 0 ) {
					gamepc[n]--;
				}
				if( gamepf[n] == 0 ) {
					if( n==0 ) {
						// Clicking a hand card highlights it (clr[2]=1, the others 2). A later
						// click on a pile card tries to play the highlighted card there.
						if( Input.GetMouseButtonDown(0) ) {
							tp   = Camera.main.ScreenToWorldPoint( Input.mousePosition );
							col  = Physics2D.OverlapPoint( tp );
							if( col != null ) {
								for(i=0;i<4;i++) {
									if( col.gameObject == cardGO[i] ) {
										soundM.sePlay(4, 0.75f);
										for(j=0;j<4;j++) {
											if( cardGO[j] != null ) {
												cardGO[j].GetComponent<Game_CardCtrl>().clr[2] = 2;
											}
										}
										cardGO[i].GetComponent<Game_CardCtrl>().clr[2] = 1;
									}
								}
								for(i=0;i<2;i++) {
									if( col.gameObject == cardGO[i+8] ) {
										for(j=0;j<4;j++) {
											if( cardGO[j] != null ) {
												if( cardGO[ j ].GetComponent<Game_CardCtrl>().clr[2] == 1 ) {
													selcGO[n] = cardGO[ j ];
													break;
												}
											}
										}
										// j stays below 4 only when the scan broke on a
										// highlighted card.
										if( j<4 ) {
											if( selcGO[n].GetComponent<Game_CardCtrl>().num >= 52 ||
												cardGO[i+10].GetComponent<Game_CardCtrl>().num >= 52 ||
												selcGO[n].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[i+10].GetComponent<Game_CardCtrl>().num+ 1) %13) ||
												selcGO[n].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[i+10].GetComponent<Game_CardCtrl>().num+12) %13) ) {
												soundM.sePlay(4, 0.75f);
												// The pile value updates when the card is chosen, so
												// the opponent's check later in the same frame
												// already sees the new value.
												cardGO[i+10].GetComponent<Game_CardCtrl>().num = selcGO[n].GetComponent<Game_CardCtrl>().num;
												target[n]    = i;
												gamepf[n]    = 1;
												gamepc[n]    = 11;
											}
										}
									}
								}
							}
						}
					} else {
						// Once the timer passes 0 without a move, it cycles between -1 and -5 and
						// resets to -1 at -6. This recheck happens every 5 frames.
						if( gamepc[n] <= -6 ) {
							gamepc[n] = -1;
						}
						// At 0 the opponent plays its first fitting card. At -1 a fit only
						// restarts the delay, so a card that newly becomes playable gets a fresh
						// 45–135 frame reaction.
						if( gamepc[n] == 0 || gamepc[n] == -1 ) {
							d          = Random.Range(0,4);
							// (d+i)%4+4 visits the four opponent slots once each, starting at
							// random slot d and wrapping.
							for(i=0;i<4;i++) {
								if( cardGO[(d+i)%4+4] == null ) {
									continue;
								}
								for(j=0;j<2;j++) {
									if( cardGO[(d+i)%4+4].GetComponent<Game_CardCtrl>().num >= 52 ||
										cardGO[j+10].GetComponent<Game_CardCtrl>().num >= 52 ||
										cardGO[(d+i)%4+4].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[j+10].GetComponent<Game_CardCtrl>().num+ 1) %13) ||
										cardGO[(d+i)%4+4].GetComponent<Game_CardCtrl>().num % 13 == ((cardGO[j+10].GetComponent<Game_CardCtrl>().num+12) %13) ) {
										if( gamepc[n] == 0 ) {
											soundM.sePlay(4, 0.75f);
											selcGO[n]  = cardGO[(d+i)%4+4];
											selcGO[n].GetComponent<Game_CardCtrl>().clr[2] = 1;
											cardGO[j+10].GetComponent<Game_CardCtrl>().num = selcGO[n].GetComponent<Game_CardCtrl>().num;
											target[n]    = j;
											gamepf[n]    = 1;
											gamepc[n]    = 11;
										} else {
											gamepc[n]    = Random.Range(45,136);
										}
										break;
									}
								}
								if( gamepf[n] == 1 ) {
									break;
								}
							}
						}
					}
				} else if( gamepf[n] == 1 ) {
					// Phase 1 of an action: the chosen card moves toward pile target over frames
					// 10 to 1.
					if( gamepc[n] > 0 ) {
						if( gamepc[n] == 10 ) {
							movcGO[n]    = selcGO[n];
							movcV[n]     = new Vector2( (target[n]*0.48f - 0.24f              - movcGO[n].transform.position.x)/10.0f, (0.0f                      - movcGO[n].transform.position.y)/10.0f );
							movcGO[n].GetComponent<Game_CardCtrl>().sl = 202;
						}
						movcGO[n].transform.position = new Vector3( movcGO[n].transform.position.x + movcV[n].x , movcGO[n].transform.position.y + movcV[n].y,  0.0f );
						// On landing, the card replaces the pile card and frees its hand slot.
						if( gamepc[n] == 1 ) {
							Destroy( cardGO[target[n]+8] );
							cardGO[target[n]+8] = movcGO[n];
							for(i=0;i<4;i++) {
								if( movcGO[n] == cardGO[n*4+i] ) {
									cardGO[n*4+i] = null;
									break;
								}
							}
							movcGO[n].GetComponent<Game_CardCtrl>().sl = 199;
							movcGO[n].GetComponent<Game_CardCtrl>().clr[2] = 2;
						}
					} else if( gamepc[n] <= 0 ) {
						// After landing, the side draws if its deck still has cards. Otherwise an
						// empty hand ends the game (win for the player, loss if the opponent
						// empties first). Failing both, the side goes idle again.
						if( deckc[n] > 0 ) {
							gamepf[n]    = 2;
							gamepc[n]    = 11;
						} else if( cardGO[n*4] == null && cardGO[n*4+1] == null && cardGO[n*4+2] == null && cardGO[n*4+3] == null ) {
							if( n==0 ) {
								GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.56f, 0.24f,  0.0f );
								GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!" , 0.75f, 0.75f, 0.0f);
								soundM.bgmPlay(0, 0.5f);
							} else {
								GameObject.Find("CharParent_CountD").transform.position = new Vector3( -0.64f, 0.24f,  0.0f );
								GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!" , 0.75f, 0.0f, 0.75f);
								soundM.bgmPlay(1, 0.5f);
							}
							btnGO[0].SetActive(true);
							btnGO[1].SetActive(true);
							pbn          = -1;
							pbc          = 105;
							gamef        = 3;
						} else {
							restandf     = true;
							gamepf[n]    = 0;
							if( n==0 ) {
								gamepc[n]    = 0;
							} else {
								gamepc[n]    = Random.Range(45,136);
							}
						}
					}
				} else if( gamepf[n] == 2 ) {
					// Phase 2 of an action: draw one deck card into the hand.
					if( gamepc[n] > 0 ) {
						if( gamepc[n] == 10 ) {
							do {
								d          = Random.Range(0,54);
							} while( !deckf[n,d] );
							deckf[n,d]   = false;
							GameObject tmpGO  = Resources.Load("Prefabs/Card") as GameObject;
							GameObject setGO  = GameObject.Instantiate( tmpGO );
							// The first empty slot receives the card. i is left at that slot and
							// used for the target x, i*0.48 - 0.72, matching the deal layout.
							for(i=0;i<4;i++) {
								if( cardGO[n*4+i] == null ) {
									cardGO[n*4+i] = setGO;
									break;
								}
							}
							movcGO[n]         = setGO;
							setGO.transform.position = new Vector3( n * 1.6f - 0.8f, 0.08f,  0.0f );
							movcV[n]          = new Vector2( (i*0.48f - 0.72f - setGO.transform.position.x)/10.0f, (n*2.4f - 1.2f - setGO.transform.position.y)/10.0f );
							setGO.GetComponent<Game_CardCtrl>().sl = 202;
							setGO.GetComponent<Game_CardCtrl>().num = d;
							setGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
							setGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
							setGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
							setGO.transform.rotation = Quaternion.Euler( new Vector3(0.0f, -180.0f, 0.0f) );
							deckc[n]--;
							scoreCP[n].SetText(deckc[n].ToString("D2"), 1.0f, 1.0f, 1.0f);
						}
						if( gamepc[n] == 1 ) {
							movcGO[n].GetComponent<Game_CardCtrl>().sl = 199;
						}
						movcGO[n].transform.position = new Vector3( movcGO[n].transform.position.x + movcV[n].x , movcGO[n].transform.position.y + movcV[n].y,  0.0f );
					} else if( gamepc[n] <= 0 ) {
						// Raising restandf lets the stalemate check see the new hand.
						restandf     = true;
						gamepf[n]    = 0;
						if( n==0 ) {
							gamepc[n]    = 0;
						} else {
							gamepc[n]    = Random.Range(45,136);
						}
					}
				}
			}

		} else if( gamef == 3 ) {
			if( pbn == -1 ) {	//Control
				// Button tag picks the action: Button_Start retries (pbn 0), Button_STest ends
				// (pbn 1).
				if( Input.GetMouseButtonDown(0) ) {
					tp   = Camera.main.ScreenToWorldPoint( Input.mousePosition );
					col  = Physics2D.OverlapPoint( tp );
					if( col != null ) {
						if( col.gameObject.tag == "Button_Start" ) {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1, 0.75f);
							pbn       = 0;
						}
						if( col.gameObject.tag == "Button_STest" ) {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(2, 0.75f);
							pbn       = 1;
						}
					}
				}
			} else {	//Push Wait
				// pbc counts down from 105 after a press.
				pbc--;
				if( pbc > 45 ) {	//Blink
					// (pbc-45)%10 is 9 at 104, 94 and so on (grey) and 4 at 99, 89 and so on
					// (white), giving a 10-frame blink for about 60 frames.
					if( (pbc - 45)%10 == 9 ) {
						buttonSR.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					} else if( (pbc - 45)%10 == 4 ) {
						buttonSR.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				} else if( pbc == 45 ) {	//ch_Scene
					// Retry resets pbc to 105, so the pbc <= 0 branch is never reached. End starts
					// the fade, and 45 more frames run before the scene loads.
					if( pbn == 0 ) {
						btnGO[0].SetActive( false );
						btnGO[1].SetActive( false );
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
						pbn = -1;
						pbc = 105;
						gamef = 0;
						NumReset();
					} else {
						FadeChange.isFadeOut = true;
					}
				} else if( pbc <= 0 ) {
					// The SoundManager object is kept across the load, its music stopped, and the
					// "title" scene loaded.
					DontDestroyOnLoad( GameObject.Find("SoundManager") );
					soundM.bgmStop();
					Application.LoadLevel( "title" );
				}
			}
		}
	}
}
