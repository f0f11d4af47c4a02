/*
 * Runs a one-card betting match between the player (index 0) and the CPU (index 1) as a
 * frame-counted state machine in Update: gamef picks the phase (0 countdown, 1 deal, 2 turn
 * banner, 3 betting, 4 reveal and payout, 5 result screen) and gamec counts frames down within it.
 * Chips, bets, raise state, folds and the deck live in static arrays that NumReset refills.
 * NumReset(true) restarts the match and NumReset(false) starts a hand. Start must run before
 * Update, since it caches the buttons, CharParent displays and SoundManager that every phase uses.
 */
using System;
using UnityEngine;

//ゲーム#003のメインスクリプト
public class GameIII_Main : MonoBehaviour
{
	/// <summary>
	/// In these paired arrays index 0 is the player and 1 the CPU; chip is chips held and bet is
	/// what each side has put into the current hand's pot.
	/// </summary>
	public static int[] chip = new int[ 2 ];
	public static int[] bet = new int[ 2 ];
	/// <summary>
	/// For the player, raise counts raises this hand (the raise button hides at 4); for the CPU it
	/// holds the amount of its latest raise. raisef marks that the player has called or the CPU has
	/// acted this hand.
	/// </summary>
	public static int[] raise = new int[ 2 ];
	public static bool[] raisef = new bool[ 2 ];
	/// <summary>
	/// drop marks a fold; deckf[n] stays true while card n is still in the deck.
	/// </summary>
	public static bool[] drop = new bool[ 2 ];
	public static bool[] deckf = new bool[ 52 ];
	public static int gamef;	//ゲーム用フラグ
	public static int gamec;	//ゲーム用カウンタ
	public static int round;	//ラウンド数
	public static int turn;		//CPUかプレイヤーか
	
	/// <summary>
	/// pbn is the result button pressed in phase 5 (-1 none, 0 retry, 1 title) and pbc the frame
	/// countdown that blinks it before acting.
	/// </summary>
	private int pbn;
	private int pbc;
	private Vector2 tp;
	private Collider2D col;
	/// <summary>
	/// The card currently sliding in and its per-frame step, carried across frames of the deal
	/// animation.
	/// </summary>
	private GameObject movcGO;
	private Vector2 movcV;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;
	private GameObject[] btnGO = new GameObject[ 5 ];	//ボタンのオブジェクト配列
	private GameObject[] cardGO = new GameObject[ 2 ];	//カードのオブジェクト配列
	private CharParent[] chipCP = new CharParent[ 2 ];	//所持金用キャラ
	private CharParent[] betCP = new CharParent[ 2 ];	//BET金用キャラ

	//初期化
	void Start()
	{
		//所持金用キャラの配列初期化
		GameObject.Find( "CharParent_Chip0NC" ).GetComponent< CharParent >().SetText( "YOU CHIP:",1,1,1 );
		GameObject.Find( "CharParent_Chip1NC" ).GetComponent< CharParent >().SetText( "CPU CHIP:",1,1,1 );
		//BET金用キャラの配列初期化
		GameObject.Find( "CharParent_Bet0NC" ).GetComponent< CharParent >().SetText( "BET:",1,1,1 );
		GameObject.Find( "CharParent_Bet1NC" ).GetComponent< CharParent >().SetText( "BET:",1,1,1 );
		//ボタンのオブジェクト配列初期化
		btnGO[ 0 ] = GameObject.Find( "button_retry" );
		btnGO[ 1 ] = GameObject.Find( "button_end" );
		btnGO[ 2 ] = GameObject.Find( "button_call" );
		btnGO[ 3 ] = GameObject.Find( "button_raise" );
		btnGO[ 4 ] = GameObject.Find( "button_fold" );

		//所持金用キャラの配列初期化
		chipCP[ 0 ] = GameObject.Find( "CharParent_Chip0" ).GetComponent< CharParent >();
		chipCP[ 1 ] = GameObject.Find( "CharParent_Chip1" ).GetComponent< CharParent >();
		//BET金用キャラの配列初期化
		betCP[ 0 ] = GameObject.Find( "CharParent_Bet0" ).GetComponent< CharParent >();
		// These displays must be found before NumReset(true) below, which writes chip and bet
		// values into them.
		betCP[ 1 ] = GameObject.Find( "CharParent_Bet1" ).GetComponent< CharParent >();
		//サウンドマネージャを見つける
		soundM = GameObject.Find( "SoundManager" ).GetComponent< SoundManager >();

		//ボタンを消す
		btnGO[ 0 ].SetActive( false );
		btnGO[ 1 ].SetActive( false );
		btnGO[ 2 ].SetActive( false );
		btnGO[ 3 ].SetActive( false );
		btnGO[ 4 ].SetActive( false );

		//数値変数を初期化
		NumReset( true );
		pbn = -1;
		// pbc starts at 105 frames: blinking down to 46, the button's action at 45, and for the
		// title exit a fade until 0.
		pbc = 1 * 60 + 45;

		//フェードイン開始
		FadeChange.isFadeIn = true;
	}

	//数値変数を初期化
	void NumReset( bool initf )
	{
		if( initf )	//ファーストリセット
		{
			gamef = 0;
			// Ticks only after the fade-in ends: "3" shows at 160, "2" at 120, "1" at 80, "START!"
			// at 40, and at 0 the first hand is dealt.
			gamec = 2 * 60 + 41;
			round = 0;
			for( int i = 0; i < 2; i++)
			{
				chip[ i ] = 40;			//所持金初期化
				chipCP[ i ].SetText( chip[ i ].ToString( "D2" ),1,1,1 );	//所持金表示
				bet[ i ] = 0;			//BET金初期化
				betCP[ i ].SetText( bet[ i ].ToString( "D2" ),1,1,1 );		//BET金表示
			}
		}
		for( int i = 0; i < 2; i++)	//カードオブジェクト削除
		{
			if( cardGO[ i ] != null )
			{
				Destroy( cardGO[ i ] );
			}
		}
		// With int bounds the upper value is excluded, so the first mover is 0 or 1.
		turn = UnityEngine.Random.Range( 0,2 );	//先攻後攻ランダム
		for( int i = 0; i < 2; i++)	//誰かのレイズフラグ初期化
		{
			raise[ i ] = 0;
			raisef[ i ] = false;
			drop[ i ] = false;
		}
		for( int i = 0; i < 52; i++)	//カードデッキフラグ初期化
		{
			deckf[ i ] = true;
		}
		// Each new hand antes one chip from each side; bets were zeroed at the last payout, so
		// every pot opens at 1 apiece.
		if( initf == false )	//ドロー後ならかけ金を引く
		{
			for( int i = 0; i < 2; i++)
			{
				chip[ i ]--;	//持ち金を減らす
				chipCP[ i ].SetText( chip[ i ].ToString( "D2" ),1,1,1 );	//所持金表示
				bet[ i ]++;		//BET金を増やす
				betCP[ i ].SetText( bet[ i ].ToString( "D2" ),1,1,1 );		//BET金表示
			}
		}
	}

	void Update()
	{
		// sel is reused as the drawn card index, the CPU's raise amount and the winning side.
		int sel = 0;
		string txt = string.Empty;
		if( gamef == 0 ) //最初のスタートカウントダウン
		{
			if( FadeChange.isFadeIn == false )
			{
				gamec--;
				if( gamec == 2 * 60 + 40 )
				{
					soundM.sePlay( 0,0.75f );
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( 0,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "3",0,0.75f,0.75f );
				}
				else if( gamec == 2 * 60 )
				{
					soundM.sePlay( 0,0.75f );
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( 0,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "2",0,0.75f,0.75f );
				}
				else if( gamec == 2 * 60 - 40 )
				{
					soundM.sePlay( 0,0.75f );
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( 0,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "1",0,0.75f,0.75f );
				}
				else if( gamec == 2 * 60 - 80 )
				{
					soundM.sePlay( 1,0.75f );
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.4f,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "START!",0,0.75f,0.75f );
				}
				else if( gamec <= 0 )
				{
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().ClrText();
					NumReset( false );
					gamef = 1;
					gamec = 0 * 60 + 46;		//0.75秒後
				}
			}
		}
		else if( gamef == 1 || gamef == 2 ) //ドローアニメーション
		{
			gamec--;
			// Phases 1 and 2 are entered with gamec 46, so this first tick shows the banner for
			// whoever moves; phase 2 then only waits out the count.
			if( gamec == 0 * 60 + 45 )
			{
				if( turn == 0 )
				{
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.64f,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "YOUR TURN",0.75f,0.75f,0.75f );
				}
				else
				{
					GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.72f,0,0 );
					GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "CPU'S TURN",0.75f,0.75f,0.75f );
				}
			}
			else if( gamef == 1 && gamec <= 0 * 60 + 20 && gamec > 0 )
			{
				// Cards go out at frames 20 and 10 to the side whose turn it is; the redraw loop
				// always ends, since at most two of 52 cards are taken per hand.
				if( gamec == 0 * 60 + 20 || gamec == 0 * 60 + 10 )
				{
					soundM.sePlay( 3,0.75f );

					do //カード重複回避
					{
						sel = UnityEngine.Random.Range( 0,52 );
					}
					while( deckf[ sel ] == false );
					deckf[ sel ] = false;

					GameObject cobj = Resources.Load( "Prefabs/Card" ) as GameObject;
					movcGO = Instantiate( cobj );
					cardGO[ turn ] = movcGO;
					movcGO.transform.position = new Vector3( 0.8f,0.08f,0 );
					// The step is a tenth of the way to x 0 and y -1.2 (player) or 1.2 (CPU), so
					// ten moves land the card; from (0.8, 0.08) the player's card steps by (-0.08,
					// -0.128).
					movcV = new Vector2( ( -movcGO.transform.position.x ) / 10,( turn * 2.4f - 1.2f - movcGO.transform.position.y ) / 10 );
					movcGO.GetComponent< Game_CardCtrl >().sl = 199;
					movcGO.GetComponent< Game_CardCtrl >().num = sel;

					//色を指定する
					movcGO.GetComponent< Game_CardCtrl >().clr[ 0 ] = 2;
					movcGO.GetComponent< Game_CardCtrl >().clr[ 1 ] = 2;
					movcGO.GetComponent< Game_CardCtrl >().clr[ 2 ] = 2;
				}
				// At 11 and 1, on each card's tenth move, turn flips so the second card goes to
				// the other side; after two flips the starting side acts first.
				if( gamec == 0 * 60 + 11 || gamec == 0 * 60 + 1 )
				{
					if( turn != 0 )
					{
						// Only the CPU's card is turned 180 degrees about Y here; the player's
						// card is turned at the reveal.
						movcGO.transform.rotation = Quaternion.Euler( new Vector3( 0,-180,0 ) );
					}
					turn = ( turn + 1 ) % 2;
				}
				movcGO.transform.position = new Vector3( movcGO.transform.position.x + movcV.x,movcGO.transform.position.y + movcV.y,0 );
			}
			else if( gamec <= 0 )
			{
				GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().ClrText();
				gamef = 3;
				// The player always gets call, gets raise only before calling and under 4 raises,
				// and gets fold only once the CPU's bet exceeds the one-chip ante; the CPU instead
				// waits 20 frames.
				if( turn == 0 )
				{
					btnGO[ 2 ].SetActive( true );
					if( raisef[ 0 ] == false && raise[ 0 ] < 4 )
					{
						btnGO[ 3 ].SetActive( true );
					}
					if( bet[ 1 ] > 1 )
					{
						btnGO[ 4 ].SetActive( true );
					}
				}
				else
				{
					gamec = 0 * 60 + 20;		//0.3秒
				}
			}
		}
		else if( gamef == 3 ) //ベットタイム
		{
			if( turn == 0 )
			{
				if( Input.GetMouseButtonDown( 0 ) )
				{
					tp = Camera.main.ScreenToWorldPoint( Input.mousePosition );
					col = Physics2D.OverlapPoint( tp );
					if( col != null )
					{
						// Call: match the CPU's bet chip by chip; the hand ends on a fold or when
						// both sides have acted with equal bets, otherwise the CPU moves through
						// the phase 2 banner.
						if( col.gameObject.tag == "Button_BNext" )
						{
							soundM.sePlay( 5,0.75f );
							btnGO[ 2 ].SetActive( false );
							btnGO[ 3 ].SetActive( false );
							btnGO[ 4 ].SetActive( false );
							while( bet[ 0 ] < bet[ 1 ] )
							{
								chip [ 0 ]-=1;    //持ち金を減らす
								bet [ 0 ]+=1;     //BET金を増やす
							}
							chipCP[ 0 ].SetText( chip[ 0 ].ToString( "D2" ),1,1,1 );	//所持金表示
							betCP[ 0 ].SetText( bet[ 0 ].ToString( "D2" ),1,1,1 );		//BET金表示
							raisef[ 0 ] = true;
							if( drop[ 0 ] || drop[ 1 ] || ( raisef[ 0 ] && raisef[ 1 ] && bet[ 0 ] == bet[ 1 ] ) )
							{
								gamef = 4;
								gamec = 2 * 60 + 36;		//0.5秒後
							}
							else
							{
								turn = 1;
								gamef = 2;
								gamec = 0 * 60 + 46;	//0.75秒後
							}
						}
						// Raise: match first, then add one chip; the turn does not pass, so the
						// player must still call, and fold is hidden from then on.
						if( col.gameObject.tag == "Button_BPrev" )
						{
							soundM.sePlay( 5,0.75f );
							while( bet[ 0 ] < bet[ 1 ] )
							{
								chip [ 0 ]-=1;    //持ち金を減らす
								bet [ 0 ]+=1;     //BET金を増やす
							}
							raise[ 0 ]++;
							chip[ 0 ]--;	//持ち金を減らす
							chipCP[ 0 ].SetText( chip[ 0 ].ToString( "D2" ),1,1,1 );	//所持金表示
							bet[ 0 ]++;		//BET金を増やす
							betCP[ 0 ].SetText( bet[ 0 ].ToString( "D2" ),1,1,1 );		//BET金表示
							if( raise[ 0 ] >= 4 )
							{
								btnGO[ 3 ].SetActive( false );
							}
							btnGO[ 4 ].SetActive( false );
						}
						// Fold goes straight to the reveal, where the CPU takes the pot.
						if( col.gameObject.tag == "Button_BPlay" )
						{
							soundM.sePlay( 2,0.75f );
							btnGO[ 2 ].SetActive( false );
							btnGO[ 3 ].SetActive( false );
							btnGO[ 4 ].SetActive( false );
							drop[ 0 ] = true;
							gamef = 4;
							gamec = 2 * 60 + 36;		//0.5秒後
						}
					}
				}
			}
			else
			{
				gamec--;
				if( gamec == 0 )
				{
					// (num + 12) % 13 is the card's rank value, with num % 13 == 0 mapped to the
					// top value 12, e.g. num 13 gives 12 and num 1 gives 0. The CPU judges only
					// the player's card and folds when it holds value 12.
					if( ( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 == 12 )
					{
						soundM.sePlay( 2,0.75f );
						drop[ 1 ] = true;
						gamef = 4;
						gamec = 2 * 60 + 36;		//0.5秒後
					}
					else
					{
						soundM.sePlay( 5,0.75f );
						while( bet[ 1 ] < bet[ 0 ] )
						{
							chip [ 1 ]-=1;    //持ち金を減らす
							bet [ 1 ]+=1;     //BET金を増やす
						}
						// Once the CPU has acted this hand it only calls; on its first action it
						// raises by value / 2 - 1 with chance 1 in 5, otherwise by 3 minus that,
						// floored at 0.
						if( raisef[ 1 ] )
						{
							raise[ 1 ] = 0;
						}
						else
						{
							if( UnityEngine.Random.Range( 0,5 ) == 0 )
							{
								sel = ( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 / 2 - 1;
							}
							else
							{
								// A player value of 0 gives 3 - (-1) = 4 here, while a value of 10
								// gives 3 - 4 = -1, which clamps to no raise.
								sel = 3 - ( ( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 / 2 - 1 );
							}
							raise[ 1 ] = Mathf.Max( 0,sel );
						}
						chip[ 1 ] -= raise[ 1 ];	//持ち金を減らす
						chipCP[ 1 ].SetText( chip[ 1 ].ToString( "D2" ),1,1,1 );	//所持金表示
						bet[ 1 ] += raise[ 1 ];		//BET金を増やす
						betCP[ 1 ].SetText( bet[ 1 ].ToString( "D2" ),1,1,1 );		//BET金表示
						raisef[ 1 ] = true;
						// A CPU raise leaves the bets unequal and hands play back to the player,
						// whose raise button is hidden if they already called.
						if( drop[ 0 ] || drop[ 1 ] || ( raisef[ 0 ] && raisef[ 1 ] && bet[ 0 ] == bet[ 1 ] ) )
						{
							gamef = 4;
							gamec = 2 * 60 + 36;		//0.5秒後
						}
						else
						{
							turn = 0;
							gamef = 2;
							gamec = 0 * 60 + 46;	//0.75秒後
						}
					}
				}
			}
		}
		else if( gamef == 4 ) //カードオープン
		{
			gamec--;
			// gamec starts at 156, so the player's card turns at 125, the result shows at 90, and
			// the phase ends at 0.
			if( gamec == 2 * 60 + 5 )
			{
				soundM.sePlay( 3,0.75f );
				cardGO[ 0 ].transform.rotation = Quaternion.Euler( new Vector3( 0,-180,0 ) );
			}
			else if( gamec == 1 * 60 + 30 )
			{
				soundM.sePlay( 1,0.75f );
				// A fold decides the winner outright; the hand ends at the first fold, so both
				// sides cannot have folded.
				if( drop[ 0 ] == false && drop[ 1 ] )
				{
					sel = 0;
				}
				else if( drop[ 0 ] && drop[ 1 ] == false )
				{
					sel = 1;
				}
				else if( ( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 == ( cardGO[ 1 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 )
				{
					// On equal rank values the lower num / 13 group wins, ties going to the
					// player; the two cards are distinct, so the groups always differ.
					if( Mathf.FloorToInt( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num / 13 ) <= Mathf.FloorToInt( cardGO[ 1 ].GetComponent< Game_CardCtrl >().num / 13 ) )
					{
						sel=0;
					}
					else
					{
						sel=1;
					}
				}
				else if( ( cardGO[ 0 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 > ( cardGO[ 1 ].GetComponent< Game_CardCtrl >().num + 12 ) % 13 )
				{
					sel=0;
				}
				else
				{
					sel=1;
				}
				for( int i = 0; i < 2; i++)
				{
					if( drop[ i ] )
					{
						txt = "FOLDED";
					}
					else if( sel == i )
					{
						txt = "WIN!!";
					}
					else
					{
						txt = "LOSE";
					}
					// The label's x moves left 0.08 per character after the first; y is -0.8 for
					// the player and 0.8 for the CPU.
					GameObject.Find( "CharParent_Hand" + i.ToString() ).transform.position = new Vector3( ( txt.Length - 1 ) * -0.08f,i * 1.6f - 0.8f,0 );
					if( sel == i )
					{
						GameObject.Find( "CharParent_Hand" + i.ToString() ).GetComponent< CharParent >().SetText( txt,1,1,0.75f );
					}
					else
					{
						GameObject.Find( "CharParent_Hand" + i.ToString() ).GetComponent< CharParent >().SetText( txt,0.75f,0.75f,0.75f );
					}
				}
				// The winner takes both bets, and the bets reset to 0 so the next ante rebuilds
				// the pot.
				chip[ sel ] += bet[ 0 ] + bet[ 1 ];	//BET金を足す
				chipCP[ sel ].SetText( chip[ sel ].ToString( "D2" ),1,1,1 );	//所持金表示
				for( int i = 0; i < 2; i++)	//BET金初期化
				{
					bet[ i ] = 0;
					betCP[ i ].SetText( bet[ i ].ToString( "D2" ),1,1,1 );		//BET金表示
				}
			}
			else if( gamec <= 0 )
			{
				for( int i = 0; i < 2; i++)
				{
					GameObject.Find( "CharParent_Hand" + i.ToString() ).GetComponent< CharParent >().ClrText();
				}

				round++;
				// The match ends after 10 hands or when either side holds under 9 chips; otherwise
				// the next hand is dealt with a fresh ante.
				if( round >= 10 || chip[ 0 ] < 9 || chip[ 1 ] < 9 ) //最終戦ならリザルトへ
				{
					if( chip[ 0 ] == chip[ 1 ] )
					{
						GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.32f,0.24f,0 );
						GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "DRAW!",0f,0.75f,0.75f );
						soundM.bgmPlay( 0,0.5f );
					}
					else if( chip[ 0 ] > chip[ 1 ] )
					{
						GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.56f,0.24f,0 );
						GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "YOU WIN!",0.75f,0.75f,0f );
						soundM.bgmPlay( 0,0.5f );
					}
					else
					{
						GameObject.Find( "CharParent_CountD" ).transform.position = new Vector3( -0.64f,0.24f,0 );
						GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().SetText( "YOU LOSE!",0.75f,0f,0.75f );
						soundM.bgmPlay( 1,0.5f );
					}
					// Only retry and end are shown, and pbn and pbc are rearmed for phase 5.
					btnGO[ 0 ].SetActive( true );
					btnGO[ 1 ].SetActive( true );
					pbn = -1;
					pbc = 1 * 60 + 45;
					gamef = 5;
				}
				else
				{
					NumReset( false );
					gamef = 1;				//ドローへ
					gamec = 0 * 60 + 46;	//0.75秒後
				}
			}
		}
		else if( gamef == 5 ) //果て
		{
			if( pbn == -1 )
			{
				if( Input.GetMouseButtonDown( 0 ) )
				{
					tp = Camera.main.ScreenToWorldPoint( Input.mousePosition );
					col = Physics2D.OverlapPoint( tp );
					if( col != null )
					{
						// Button_Start restarts the match and Button_STest leads to the title;
						// either one stops further clicks until pbc runs out.
						if( col.gameObject.tag == "Button_Start" )
						{
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay( 1,0.75f );
							pbn = 0;
						}
						if( col.gameObject.tag == "Button_STest" )
						{
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay( 2,0.75f );
							pbn = 1;
						}
					}
				}
			}
			else
			{
				pbc--;
				if( pbc > 0 * 60 + 45 )
				{
					// From 104 down to 46 the button greys when (pbc - 45) % 10 is 9 and whitens
					// at 4, e.g. grey at 104, white at 99, grey at 94.
					if( ( pbc - ( 0 * 60 + 45 ) ) % 10 == 9 )
					{
						buttonSR.color = new Color( 0.5f,0.5f,0.5f,1 );
					}
					else if( ( pbc - ( 0 * 60 + 45 ) ) % 10 == 4 )
					{
						buttonSR.color = new Color( 1,1,1,1 );
					}
				}
				else if( pbc == 0 * 60 + 45 )
				{
					// Retry hides the result, resets every value and reenters phase 0, whose
					// countdown runs while FadeChange.isFadeIn is false.
					if( pbn == 0 )
					{
						btnGO[ 0 ].SetActive( false );
						btnGO[ 1 ].SetActive( false );
						GameObject.Find( "CharParent_CountD" ).GetComponent< CharParent >().ClrText();
						pbn = -1;
						pbc = 1 * 60 + 45;
						gamef = 0;
						NumReset( true );
					}
					else
					{
						// The title exit starts the fade-out and waits the remaining 45 frames
						// before loading.
						FadeChange.isFadeOut = true;
					}
				}
				else if( pbc <= 0 )
				{
					// SoundManager survives the scene load, and its BGM is stopped before the
					// switch to the title scene.
					DontDestroyOnLoad( GameObject.Find( "SoundManager" ) );
					soundM.bgmStop();
					Application.LoadLevel( "title" );
				}
			}
		}
	}
}
