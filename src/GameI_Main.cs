/*
 * Runs a memory pairs game between the player and a computer opponent on a shuffled 7-column grid
 * of 54 cards, driven by a frame-counted state machine in Update. The phase number gamef selects
 * countdown, turn banner, card picking, pair resolution or the end screen, and gamec counts frames
 * within each phase. NumReset deals and clears the shared static state, and it must run after
 * Start has found the score labels. Each card turned face up is marked in cpumem, which the
 * computer reads to find a known partner for its first pick; a matched pair clears those marks.
 */
using UnityEngine;

public class GameI_Main : MonoBehaviour
{
        /// <summary>
        /// pbn is the end-screen button chosen: -1 none, 0 retry, 1 return to title. pbc counts
        /// frames of the press animation down from 105.
        /// </summary>
        private int pbn;
        private int pbc;

        /// <summary>
        /// Index 0 is the player and 1 the computer, matching the values of turn.
        /// </summary>
        public static int[] score = new int[2];
        public static int gamef;
        public static int gamec;
        public static int cardc;
        public static int turn;
        /// <summary>
        /// Indexed by card number: true once that card has been face up and has not yet been
        /// removed as part of a pair.
        /// </summary>
        public static bool[] cpumem = new bool[54];

        /// <summary>
        /// Holds the first and second picks of the current turn; both are null between turns.
        /// </summary>
        private GameObject[] selcGO = new GameObject[2];
        private GameObject[] btnGO = new GameObject[2];
	/// <summary>
	/// Indexed by card number, not by grid slot.
	/// </summary>
	private GameObject[] cardGO = new GameObject[54];
	private CharParent[] scoreCP = new CharParent[2];
	
	private Vector2 tp;
	private Collider2D col;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	void Start()
	{
		GameObject.Find("CharParent_Score0NC").GetComponent<CharParent>().SetText("YOU:",1,1,1);
		GameObject.Find("CharParent_Score1NC").GetComponent<CharParent>().SetText("CPU:",1,1,1);
		
		btnGO[0] = GameObject.Find("button_retry");
		btnGO[1] = GameObject.Find("button_end");
		scoreCP[0] = GameObject.Find("CharParent_Score0").GetComponent<CharParent>();
		scoreCP[1] = GameObject.Find("CharParent_Score1").GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
                
                btnGO[0].SetActive(false);
                btnGO[1].SetActive(false);
                
		// NumReset writes to scoreCP, so it must come after the lookups above.
		NumReset();
		
		pbn = -1;
		pbc = 105;
		
		FadeChange.isFadeIn = true;
	}
	
	/// <summary>
	/// Removes any cards left from a previous round, deals a new shuffle, and zeroes the scores and
	/// memory; the retry button on the end screen calls it again.
	/// </summary>
	void NumReset()
	{
                int i;
                int r = 0;
                bool[] dealt = new bool[54];
		
		for(i=0;i<54;i++)
                {
                        if(cardGO[i] != null)
                    	{
                                Destroy(cardGO[i]);
                    	}
                }
                
                // i counts filled grid slots and only advances when the random card r has not been
                // dealt yet, so each of the 54 numbers lands in exactly one slot; draws repeat
                // until the last unused number comes up.
                for(i=0;i<54;)
                {
			r = Random.Range(0,54);
			if(dealt[r] == false)
			{
				dealt[r] = true;
			
                                GameObject prefab = Resources.Load("Prefabs/Card") as GameObject;
                                GameObject card = Instantiate(prefab);
                                cardGO[r] = card;
				
				// Slot i sits at column i % 7 and row i / 7, giving 8 rows with 5 cards in the
				// last; slot 20 is column 6, row 2, at x 0.96, y 0.72.
				card.transform.position = new Vector3(i % 7 * .32f - .96f, Mathf.FloorToInt(i / 7) * -.48f + 1.68f, 0);
				card.GetComponent<Game_CardCtrl>().sl = 199;
                                card.GetComponent<Game_CardCtrl>().num = r;
                                card.GetComponent<Game_CardCtrl>().clr[0] = 2;
                                card.GetComponent<Game_CardCtrl>().clr[1] = 2;
                                card.GetComponent<Game_CardCtrl>().clr[2] = 2;
                                
				i = i + 1;
			}
                }
		
                gamef = 0;
                // The countdown lasts 161 frames: digits show at 160, 120 and 80, and START! at
                // 40.
                gamec = 161;
		cardc = 54;
		
		turn = Random.Range(0,2);
		
		for(i=0;i<2;i++)
		{
			score[i] = 0;
			scoreCP[i].SetText(score[i].ToString("D2"),1,1,1);
		}
		
		for(i=0;i<54;i++)
		{
			cpumem[i] = false;
		}
	}
        
        void Update()
        {
            int i;
            int j = 0;
            
            if(gamef == 0)
            {
                // The countdown waits for the fade-in that Start requests to finish.
                if(FadeChange.isFadeIn == false)
                {
			gamec = gamec - 1;
			
			if(gamec == 160)
			{
				soundM.sePlay(0,.75f);
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("3",0,.75f,.75f);
			}
			else if(gamec == 120)
			{
				soundM.sePlay(0,.75f);
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("2",0,.75f,.75f);
			}
			else if(gamec == 80)
			{
				soundM.sePlay(0,.75f);
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(0,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("1",0,.75f,.75f);
			}
			else if(gamec == 40)
			{
				soundM.sePlay(1,.75f);
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.4f,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("START!",0,.75f,.75f);
			}
			else if(gamec <= 0)
			{
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
				
				for(i=0;i<2;i++)
				{
					selcGO[i] = null;
				}
				
				gamef = 1;
				gamec = 46;
			}
		}
	}
	else if(gamef == 1)
	{
		gamec = gamec - 1;
		
		if(gamec == 45)
		{
			if(turn == 0)
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.64f,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOUR TURN",.75f,.75f,.75f);
			}
			else
			{
				GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.72f,0,0);
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("CPU'S TURN",.75f,.75f,.75f);
			}
		}
		else if(gamec <= 0)
		{
			GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
			
			gamef = 2;
			
			// The player acts at once; the computer gets 60 frames, picking its first card at 30
			// and its second at 0.
			if(turn == 0)
			{
				gamec = 0;
			}
			else
			{
				gamec = 60;
			}
		}
	}
	else if(gamef == 2)
	{
		if(turn == 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				
				// Any collider under the pointer counts as a card. A click on the already chosen
				// card is ignored, so the two picks always differ.
				if(col != null)
				{
					soundM.sePlay(4,.75f);
					
					if(selcGO[0] == null)
					{
						selcGO[0] = col.gameObject;
                                                // A -180 degree turn about Y shows the card face up;
                                                // rotating back to 0 hides it.
                                                selcGO[0].transform.rotation = Quaternion.Euler(0, -180, 0);
                                                cpumem[selcGO[0].GetComponent<Game_CardCtrl>().num] = true;
					}
					else if(selcGO[0] != col.gameObject)
					{
						selcGO[1] = col.gameObject;
                                                selcGO[1].transform.rotation = Quaternion.Euler(0, -180, 0);
                                                cpumem[selcGO[1].GetComponent<Game_CardCtrl>().num] = true;
						
						gamef = 3;
						gamec = 21;
					}
				}
			}
		}
		else
		{
			gamec = gamec - 1;
			
			if(gamec == 30)
			{
				soundM.sePlay(4,.75f);
				
				// Destroyed objects compare equal to null in Unity, so the draw repeats until it
				// hits a card still on the table.
				do
				{
					j = Random.Range(0,54);
				}
				while(cardGO[j] == null);
				
				selcGO[0] = cardGO[j];
                                selcGO[0].transform.rotation = Quaternion.Euler(0, -180, 0);
                                cpumem[selcGO[0].GetComponent<Game_CardCtrl>().num] = true;
			}
			else if(gamec == 0)
			{
				soundM.sePlay(4,.75f);
                                
                                // For a normal card the candidates share its rank in the other
                                // three groups of 13: first card 27 has rank 1 in group 2, so 1,
                                // 14 and 40 are checked. A later remembered match overwrites an
                                // earlier one. Cards 52 and 53 only look for each other.
                                if(selcGO[0].GetComponent<Game_CardCtrl>().num < 52)
                                {
					for(i=0;i<4;i++)
					{
						if(i == Mathf.FloorToInt(selcGO[0].GetComponent<Game_CardCtrl>().num / 13))
						{
							continue;
						}
						
						if(cpumem[i * 13 + selcGO[0].GetComponent<Game_CardCtrl>().num % 13] == true && selcGO[0] != cardGO[i * 13 + selcGO[0].GetComponent<Game_CardCtrl>().num % 13])
						{
							selcGO[1] = cardGO[i * 13 + selcGO[0].GetComponent<Game_CardCtrl>().num % 13];
						}
					}
				}
				else if(selcGO[0].GetComponent<Game_CardCtrl>().num == 52)
				{
					if(cpumem[53] == true)
					{
						selcGO[1] = cardGO[53];
					}
				}
				else
				{
					if(cpumem[52] == true)
					{
						selcGO[1] = cardGO[52];
					}
				}
				
				// With no remembered partner, the second pick is random among the remaining cards
				// other than the first.
				if(selcGO[1] == null)
				{
					do
					{
						j = Random.Range(0,54);
					}
					while(cardGO[j] == null || selcGO[0] == cardGO[j]);
					
					selcGO[1] = cardGO[j];
				}
				
                                selcGO[1].transform.rotation = Quaternion.Euler(0, -180, 0);
                                cpumem[selcGO[1].GetComponent<Game_CardCtrl>().num] = true;
				
				gamef = 3;
				gamec = 21;
			}
		}
	}
	else if(gamef == 3)
	{
		// gamec starts at 21, so the match or miss sound plays on the first frame and the pair is
		// resolved 20 frames later.
		gamec = gamec - 1;
		
                // A pair matches when ranks are equal for normal cards or both are jokers; a joker
                // never pairs with a normal card.
                if((
				selcGO[0].GetComponent<Game_CardCtrl>().num < 52
				&& selcGO[1].GetComponent<Game_CardCtrl>().num < 52
				&& selcGO[0].GetComponent<Game_CardCtrl>().num % 13 == selcGO[1].GetComponent<Game_CardCtrl>().num % 13
			)
			|| (
				selcGO[0].GetComponent<Game_CardCtrl>().num >= 52
				&& selcGO[1].GetComponent<Game_CardCtrl>().num >= 52
			))
                {
			if(gamec == 20)
			{
				soundM.sePlay(6,.75f);
			}
			else if(gamec <= 0)
			{
				for(i=0;i<2;i++)
				{
					// Clearing the marks keeps cpumem from pointing the computer at removed cards.
					cpumem[selcGO[i].GetComponent<Game_CardCtrl>().num] = false;
					Destroy(selcGO[i]);
				}
				
				// A match leaves turn unchanged, so the same side picks again. D2 pads the score
				// to two digits, e.g. 7 shows as 07.
				score[turn] = score[turn] + 1;
				scoreCP[turn].SetText(score[turn].ToString("D2"),1,1,1);
				
				cardc = cardc - 2;
				
				for(i=0;i<2;i++)
				{
					selcGO[i] = null;
				}
				
				// cardc drops by 2 per pair, so the round ends after 27 matches.
				if(cardc <= 0)
				{
					if(score[0] == score[1])
					{
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.32f,.24f,0);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("DRAW!",0,.75f,.75f);
						
						soundM.bgmPlay(0,.5f);
					}
					else if(score[0] > score[1])
					{
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.56f,.24f,0);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!",.75f,.75f,0);
						
						soundM.bgmPlay(0,.5f);
					}
					else
					{
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-.64f,.24f,0);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!",.75f,0,.75f);
						
						soundM.bgmPlay(1,.5f);
					}
					
					btnGO[0].SetActive(true);
					btnGO[1].SetActive(true);
					
					pbn = -1;
					pbc = 105;
					
					gamef = 4;
				}
				else
				{
					gamef = 1;
					gamec = 46;
				}
			}
		}
		else
		{
			if(gamec == 20)
			{
				soundM.sePlay(7,.75f);
			}
			else if(gamec <= 0)
			{
				for(i=0;i<2;i++)
				{
					selcGO[i].transform.rotation = Quaternion.Euler(0, 0, 0);
				}
				
				// A miss leaves both cards marked in cpumem, which is how the computer remembers
				// them, and passes the turn.
				turn = (turn + 1) % 2;
				
				for(i=0;i<2;i++)
				{
					selcGO[i] = null;
				}
				
				gamef = 1;
				gamec = 46;
			}
		}
	}
	else if(gamef == 4)
	{
		// The end screen waits for a click on a button tagged Button_Start (retry) or Button_STest
		// (return to title).
		if(pbn == -1)
		{
			if(Input.GetMouseButtonDown(0))
			{
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				
				if(col != null)
				{
					if(col.gameObject.tag == "Button_Start")
					{
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						
						soundM.sePlay(1,.75f);
						
						pbn = 0;
					}
					if(col.gameObject.tag == "Button_STest")
					{
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						
						soundM.sePlay(2,.75f);
						
						pbn = 1;
					}
				}
			}
		}
		else
		{
			pbc = pbc - 1;
			
			// From 104 down to 46 the pressed button blinks: it turns grey when (pbc - 45) % 10 is
			// 9 and white when it is 4, so pbc 104 greys it and 99 restores it.
			if(pbc > 45)
			{
				if((pbc - 45) % 10 == 9)
				{
					buttonSR.color = new Color(.5f,.5f,.5f,1);
				}
				else if((pbc - 45) % 10 == 4)
				{
					buttonSR.color = new Color(1,1,1,1);
				}
			}
			else if(pbc == 45)
			{
				// Retry resets pbn and pbc itself so the press animation stops; the countdown then
				// restarts with the gamec of 161 set by NumReset.
				if(pbn == 0)
				{
					btnGO[0].SetActive(false);
					btnGO[1].SetActive(false);
					
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
					
					pbn = -1;
					pbc = 105;
					gamef = 0;
					
					NumReset();
				}
				else
				{
					// Returning to title starts a fade-out and lets pbc run 45 more frames before
					// the scene changes.
					FadeChange.isFadeOut = true;
				}
			}
			else if(pbc <= 0)
			{
				// SoundManager is kept across the load of the title scene, with its music stopped.
				GameObject.DontDestroyOnLoad(GameObject.Find("SoundManager"));
				
				soundM.bgmStop();
				
				Application.LoadLevel("title");
			}
		}
	}
}
}
