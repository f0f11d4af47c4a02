/*
 * Runs a twenty-one card game between the player and the CPU as a frame-counted state machine in
 * Update. The static gamef selects the phase: countdown, opening two-card deal, hit or stand
 * choice, single extra card, and result screen. The static gamec counts frames within the current
 * phase. turn says whose hand is active, score holds both totals, and deckf marks which of the 52
 * cards are still undealt. Each dealt card is a Card prefab instance that slides in over ten
 * frames, is flipped face up, and is then added to the score. NumReset must run after Start has
 * found the score text objects, and it is reused for retry.
 */
using UnityEngine;

public class GameV_Main : MonoBehaviour {
	
	// ゲームフラグ
	public static int gamef = 0;
	// ゲームカウンタ
	public static int gamec = 161;
	
	// プレイヤー番号
	public static int turn = 0;
	
	// プレイヤースコア
	public static int[] score = new int[2];
	
	// カードデッキフラグ
	public static bool[] deckf = new bool[52];
	
	// ボタン選択番号
	int pbn = -1;

	// ボタン選択カウンタ
	int pbc = 105;
	
	// タッチ位置情報
	Vector2 tp;

	// 当たり判定
	Collider2D col;
	
	// ボタン用GameObject配列
	// 0:リトライ
	// 1:エンド
	GameObject[] btnGO = new GameObject[2];
	
	// カード用GameObject配列
	// 0～51:(プレイヤー*26)+(CPU*26)
	GameObject[] cardGO = new GameObject[52];
	
	// カード受け渡し用GameObjectクラス変数
	GameObject movcGO;
	
	// カード移動用ベクトル変数
	Vector2 movcV;
	
	// 各種文字列用CharParentクラス配列
	// 0:プレイヤースコア
	// 1:CPUスコア
	CharParent[] scoreCP = new CharParent[2];
	
	// ボタン色変更用SpriteRendererクラス変数
	SpriteRenderer buttonSR;
	
	// 各種SE再生用SoundManagerクラス変数
	SoundManager soundM;

	/// <summary>
	/// Looks up scene objects by name, hides the retry and end buttons, resets the round and
	/// requests a fade-in; the countdown in Update does not advance until FadeChange.isFadeIn reads
	/// false.
	/// </summary>
	void Start() {
		// オブジェクト格納
		btnGO[0] = GameObject.Find("button_retry");
		btnGO[1] = GameObject.Find("button_end");
		// The score text objects must be found before NumReset below, because NumReset writes both
		// totals through scoreCP.
		scoreCP[0] = GameObject.Find("CharParent_Score0").GetComponent<CharParent>();
		scoreCP[1] = GameObject.Find("CharParent_Score1").GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// アクティブ初期化
		btnGO[0].SetActive(false);
		btnGO[1].SetActive(false);
		// 各数値初期状態リセット
		NumReset();
		// 選択ボタン初期化
		pbn = -1;
		// 選択カウンタ初期化
		pbc = 105;
		// フェードイン再生
		FadeChange.isFadeIn = true;
	}
	
	// 各数値初期状態リセット
	void NumReset() {
		// カード削除
		for(int i=0;i<52;i++) {
			// Slots are not set back to null here; the later slot search relies on Unity's
			// overloaded == reporting a destroyed object as null once the deferred Destroy has
			// completed.
			if(cardGO[i] != null) {
				Destroy(cardGO[i]);
			}
		}
		// ゲームフラグ初期化
		gamef = 0;
		// ゲームカウンタ初期化
		gamec = 161;
		// プレイヤー番号初期化
		turn = Random.Range(0,2);
		// スコア初期化
		// 文字列初期化
		for(int i=0;i<2;i++) {
			// turn has just come from Random.Range(0, 2), whose upper bound is exclusive, so
			// either side (0 or 1) may open the round.
			score[i] = 0;
			// D2 pads the total to two digits, so 0 shows as 00 and 7 as 07.
			scoreCP[i].SetText(score[i].ToString("D2"),1.0f,1.0f,1.0f);
		}
		// カードデッキフラグ初期化
		for(int i=0;i<52;i++) {
			// true means the card index is still in the deck; every deal picks only an index whose
			// flag is true and then clears it.
			deckf[i] = true;
		}
	}

	/// <summary>
	/// Each frame runs exactly one phase branch; a branch hands control on by setting gamef and a
	/// fresh gamec for the next phase.
	/// </summary>
	void Update() {
		
		// ゲームフラグ
		// 0:カウントダウン
		// 1:初期カード配布
		// 2:追加/停止の選択
		// 3:追加カード配布
		// 4:決着後の遷移
		if(gamef == 0) {
			// No frames are counted while the fade-in runs. From 161, the first counted frame
			// gives 160 and shows 3, then 2 at 120, 1 at 80 and START! at 40, each 40 frames
			// apart. Phase 1 begins at 0.
			if(!FadeChange.isFadeIn) {
				gamec--;
				// カウント「3」
				if(gamec == 160) {
					// SE「カウント」
					soundM.sePlay(0,0.75f);
					// カウント文字列更新
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("3",0.0f,0.75f,0.75f);
				}
				// カウント「2」
				else if(gamec == 120) {
					// SE「カウント」
					soundM.sePlay(0,0.75f);
					// カウント文字列更新
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("2",0.0f,0.75f,0.75f);
				}
				// カウント「1」
				else if(gamec == 80) {
					// SE「カウント」
					soundM.sePlay(0,0.75f);
					// カウント文字列更新
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(0.0f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("1",0.0f,0.75f,0.75f);
				}
				// カウント「START!」
				else if(gamec == 40) {
					// SE「選択時」
					soundM.sePlay(1,0.75f);
					// カウント文字列更新
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.4f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("START!",0.0f,0.75f,0.75f);
				}
				// カウント 0
				else if(gamec <= 0) {
					// カウント文字列更新
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
					// 次の段階へ
					gamef = 1;
					// カウンタ初期化
					gamec = 46;
				}
			}
		}
		
		// 各プレイヤーの初期山札処理
		else if(gamef == 1) {
			// Timeline from 46: at 45 the turn label appears, and frames 44 to 21 only wait. Cards
			// are drawn at 20 and at 10, and each moves on the ten frames from its draw down to 11
			// or 1, where it is flipped and scored. At 0 the phase ends, so each pass deals
			// exactly two cards to the side in turn.
			gamec--;
			// カウント「先行/後攻」の文字列表示
			if(gamec == 45) {
				// 先行
				if(turn == 0) {
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOUR TURN",0.75f,0.75f,0.75f);
				}
				// 後攻
				else {
					GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.72f,0.0f,0.0f);
					GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("CPU'S TURN",0.75f,0.75f,0.75f);
				}
			}
			// カード配布
			else if(20 >= gamec && gamec > 0) {
				// 取得
				if(gamec == 20 || gamec == 10) {
					// SE「カード受け渡し」
					soundM.sePlay(3,0.75f);
					// 乱数でデッキから直接取得
					int dn;
					// Retries random indices until it finds one still in the deck; the loop needs
					// at least one deckf entry to be true to finish.
					do {
						dn = Random.Range(0,52);
					} while(!deckf[dn]);
					// デッキフラグ更新
					deckf[dn] = false;
					// カードプレハブ読み込み
					GameObject cardprf = Resources.Load("Prefabs/Card") as GameObject;
					// カード受け渡し用GameObject生成
					movcGO = Instantiate(cardprf);
					// カード用GameObjectに格納
					int i;
					// The loop leaves i at the first free slot in this side's block of 26, and i
					// also picks the grid cell: column i%7, row i/7. The step vector set below is
					// one tenth of the way from the spawn point (0.8, 0.08) to that cell, so ten
					// frames of movement land the card there. For example, turn 0 and i 0 target
					// (-0.96, -1.2) with a step of (-0.176, -0.128).
					for(i=0;i<26;i++) {
						if(cardGO[turn*26+i] == null) {
							cardGO[turn*26+i] = movcGO;
							break;
						}
					}
					// カード移動
					movcGO.transform.position = new Vector3(0.8f, 0.08f, 0.0f);
					// カード受け渡し用ベクトル算出
					movcV.Set(((i%7)*0.32f-0.96f-movcGO.transform.position.x)/10.0f,(turn*1.92f+Mathf.FloorToInt(i/7)*0.48f-1.2f-movcGO.transform.position.y)/10.0f);
					// カード情報設定
					movcGO.GetComponent<Game_CardCtrl>().sl = 199;
					// sl becomes the card's sorting order in Game_CardCtrl, and num is the index
					// it uses to pick the face sprite. clr 2 on each channel gives a white tint,
					// because the card divides each value by 2.
					movcGO.GetComponent<Game_CardCtrl>().num = dn;
					movcGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
					movcGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
					movcGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
				}
				// スコア加算
				if(gamec == 11 || gamec == 1) {
					// カード表
					movcGO.transform.rotation = Quaternion.Euler(new Vector3(0.0f,-180.0f,0.0f));
					// スコア計算
					if(movcGO.GetComponent<Game_CardCtrl>().num%13 == 0 && score[turn] < 11) {
						// The card was just rotated to -180 on y, which Game_CardCtrl treats as
						// face up. An index whose value mod 13 is 0 counts 11 while the total is
						// below 11, and 1 otherwise; any other index counts its value mod 13 plus
						// 1, capped at 10. For example, index 13 on a total of 5 gives 16, and on
						// 12 gives 13; index 24 gives 11 + 1 = 12, capped to 10.
						score[turn] += 11;
					}
					else {
						score[turn] += Mathf.Min((movcGO.GetComponent<Game_CardCtrl>().num%13)+1,10);
					}
					scoreCP[turn].SetText(score[turn].ToString("D2"),1.0f,1.0f,1.0f);
				}
				// カード移動
				movcGO.transform.position = new Vector3(movcGO.transform.position.x+movcV.x,movcGO.transform.position.y+movcV.y,0.0f);
			}
			// 終了判定
			else if(gamec <= 0) {
				// カウント文字列更新
				GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
				// 次の段階へ
				gamef = 2;
				// カウンタ初期化
				// 先行
				if(turn == 0) {
					// The player waits for input with gamec at 0, while the CPU gets a 20-frame
					// countdown in phase 2 before it decides.
					gamec = 0;
				}
				// 後攻
				else {
					gamec = 20;
				}
			}
		}
		
		// 選択
		else if(gamef == 2) {
			// プレイヤーのターン
			if(turn == 0) {
				// The player hits with Button_BNext, which deals one card in phase 3, or stands
				// with Button_BPrev.
				if(Input.GetMouseButtonDown(0)) {
					// タッチ位置取得
					tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// 当たり判定
					col = Physics2D.OverlapPoint(tp);
					// null判定
					if(col != null) {
						// Hit時
						if(col.gameObject.tag == "Button_BNext") {
							// 次の段階へ
							gamef = 3;
							// カウンタ初期化
							gamec = 11;
						}
						// Standing: if the CPU total is still 0 it has not played, so the turn
						// passes and phase 1 deals the CPU's opening two cards. Otherwise both
						// hands are complete and the totals are compared.
						if(col.gameObject.tag == "Button_BPrev") {
							// SE「選択時」
							soundM.sePlay(1,0.75f);
							// CPU未プレイ時
							if(score[1] <= 0) {
								// ターン切り替え
								turn = (turn+1)%2;
								// 振り出しに
								gamef = 1;
								gamec = 46;
							}
							// CPUプレイ済み時
							else {
								// 引き分け時、結果文字列を配置
								if(score[0] == score[1]) {
									// The label text, its x offset, its colour and the music
									// depend on the outcome: draw and win both use track 0, and a
									// loss uses track 1.
									GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.32f,0.24f,0.0f);
									GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("DRAW!",0.0f,0.75f,0.75f);
									// BGM再生
									soundM.bgmPlay(0,0.5f);
								}
								// プレイヤー勝利時、結果文字列を配置
								else if(score[0] > score[1]) {
									GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.56f,0.24f,0.0f);
									GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!",0.75f,0.75f,0.00f);
									// BGM再生
									soundM.bgmPlay(0,0.5f);
								}
								// プレイヤー敗北時、結果文字列を配置
								else {
									GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f,0.24f,0.0f);
									GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!",0.75f,0.00f,0.75f);
									// BGM再生
									soundM.bgmPlay(1,0.5f);
								}
								// ボタンアクティブ
								btnGO[0].SetActive(true);
								// The retry and end buttons appear, and pbn and pbc are reset so
								// phase 4 starts out waiting for a selection.
								btnGO[1].SetActive(true);
								// ボタン選択格納域初期化
								pbn = -1;
								// ボタン選択カウンタ初期化
								pbc = 105;
								// 終了
								gamef = 4;
							}
						}
					}
				}
			}
			// CPUのターン
			else {
				// カウントダウン
				gamec--;
				// The CPU acts when gamec reaches 0, 20 frames after entering phase 2. If the
				// player has already stood, the CPU keeps hitting while its total is not above the
				// player's, and the round ends once it leads.
				if(gamec == 0) {
					// プレイヤー未プレイ時
					if(score[0] <= 0) {
						// CPU配布カードスコアのみ乱数を保持
						Random.State rs = Random.state;
						// 乱数でデッキから直接取得
						int dn;
						// When the CPU opens the round it looks ahead. It saves Random's state,
						// runs the same search the deal will run, then restores the state. Unless
						// something else draws from Random in between, the phase 3 deal one frame
						// later repeats this search and yields the same card. The CPU hits only if
						// that card, counting an ace as 1, keeps its total at 21 or below;
						// otherwise it stands and the player gets the opening deal.
						do {
							dn = Random.Range(0,52);
						} while(!deckf[dn]);
						// CPU乱数解除
						Random.state = rs;
						// 今回の配布スコアが21以内の場合
						if(score[turn]+Mathf.Min((dn%13)+1,10) <= 21) {
							// 次の段階へ
							gamef = 3;
							// カウンタ初期化
							gamec = 11;
						}
						// 今回の配布スコアが21を超える場合
						else {
							// ターン切り替え
							turn = (turn+1)%2;
							// 振り出しに
							gamef = 1;
							gamec = 46;
						}
					}
					// プレイヤー通常時
					else {
						// CPUがプレイヤー以下の場合、追加
						if(score[0] >= score[1]) {
							// 次の段階へ
							gamef = 3;
							// カウンタ初期化
							gamec = 11;
						}
						// CPUがプレイヤーを上回った場合、決着
						else {
							// 引き分け時、結果文字列を配置
							if(score[0] == score[1]) {
								GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.32f,0.24f,0.0f);
								GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("DRAW!",0.0f,0.75f,0.75f);
								// BGM再生
								soundM.bgmPlay(0,0.5f);
							}
							// プレイヤー勝利時、結果文字列を配置
							else if(score[0] > score[1]) {
								GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.56f,0.24f,0.0f);
								GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!",0.75f,0.75f,0.00f);
								// BGM再生
								soundM.bgmPlay(0,0.5f);
							}
							// プレイヤー敗北時、結果文字列を配置
							else {
								GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f,0.24f,0.0f);
								GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!",0.75f,0.00f,0.75f);
								// BGM再生
								soundM.bgmPlay(1,0.5f);
							}
							// ボタンアクティブ
							btnGO[0].SetActive(true);
							btnGO[1].SetActive(true);
							// ボタン選択格納域初期化
							pbn = -1;
							// ボタン選択カウンタ初期化
							pbc = 105;
							// 終了
							gamef = 4;
						}
					}
				}
			}
		}
		
		// 追加プレイヤー山札
		else if(gamef == 3) {
			// Starting from 11, the card is drawn at 10, moved on frames 10 to 1, flipped and
			// scored at 1, and the total is checked at 0.
			gamec--;
			// カード配布
			if(gamec > 0) {
				// 取得
				if(gamec == 10) {
					// SE「カード受け渡し」
					soundM.sePlay(3,0.75f);
					// 乱数でデッキから直接取得
					int dn;
					do {
						dn = Random.Range(0,52);
					} while(!deckf[dn]);
					// デッキフラグ更新
					deckf[dn] = false;
					// カードプレハブ読み込み
					GameObject cardprf = Resources.Load("Prefabs/Card") as GameObject;
					// カード受け渡し用GameObject生成
					movcGO = Instantiate(cardprf);
					// カード用GameObjectに格納
					int i;
					// This uses the same slot and layout rule as the opening deal, so extra cards
					// continue the grid; the third card of a hand has i 2 and lands in column 2 of
					// row 0.
					for(i=0;i<26;i++) {
						if(cardGO[turn*26+i] == null) {
							cardGO[turn*26+i] = movcGO;
							break;
						}
					}
					// カード移動
					movcGO.transform.position = new Vector3(0.8f, 0.08f, 0.0f);
					// カード受け渡し用ベクトル算出
					movcV.Set(((i%7)*0.32f-0.96f-movcGO.transform.position.x)/10.0f,(turn*1.92f+Mathf.FloorToInt(i/7)*0.48f-1.2f-movcGO.transform.position.y)/10.0f);
					// カード情報設定
					movcGO.GetComponent<Game_CardCtrl>().sl = 199;
					movcGO.GetComponent<Game_CardCtrl>().num = dn;
					movcGO.GetComponent<Game_CardCtrl>().clr[0] = 2;
					movcGO.GetComponent<Game_CardCtrl>().clr[1] = 2;
					movcGO.GetComponent<Game_CardCtrl>().clr[2] = 2;
				}
				// スコア加算
				if(gamec == 1) {
					// カード表
					movcGO.transform.rotation = Quaternion.Euler(new Vector3(0.0f,-180.0f,0.0f));
					// スコア計算
					if(movcGO.GetComponent<Game_CardCtrl>().num%13 == 0 && score[turn] < 11) {
						// Scoring matches the opening deal, so an ace drawn onto a total of 10
						// counts 11 and gives 21.
						score[turn] += 11;
					}
					else {
						score[turn] += Mathf.Min((movcGO.GetComponent<Game_CardCtrl>().num%13)+1,10);
					}
					scoreCP[turn].SetText(score[turn].ToString("D2"),1.0f,1.0f,1.0f);
				}
				// カード移動
				movcGO.transform.position = new Vector3(movcGO.transform.position.x+movcV.x,movcGO.transform.position.y+movcV.y,0.0f);
			}
			// 終了判定
			else if(gamec <= 0) {
				// スコアが21以内の場合
				if(score[turn] <= 21) {
					// 次の段階へ
					gamef = 2;
					// 先行
					if(turn == 0) {
						// At 21 or below, play returns to the choice with the same per-side wait
						// as after the opening deal.
						gamec = 0;
					}
					// 後攻
					else {
						gamec = 20;
					}
				}
				// スコアが21より多い場合
				else {
					// プレイヤー敗北時、結果文字列を配置
					if(turn == 0) {
						// Going over 21 ends the round at once and the side in turn loses, so the
						// player loses on their own bust and wins on the CPU's.
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.64f,0.24f,0.0f);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU LOSE!",0.75f,0.00f,0.75f);
						// BGM再生
						soundM.bgmPlay(1,0.5f);
					}
					// プレイヤー勝利時、結果文字列を配置
					else {
						GameObject.Find("CharParent_CountD").transform.position = new Vector3(-0.56f,0.24f,0.0f);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().SetText("YOU WIN!",0.75f,0.75f,0.00f);
						// BGM再生
						soundM.bgmPlay(0,0.5f);
					}
					// ボタンアクティブ
					btnGO[0].SetActive(true);
					btnGO[1].SetActive(true);
					// ボタン選択格納域初期化
					pbn = -1;
					// ボタン選択カウンタ初期化
					pbc = 105;
					// 終了
					gamef = 4;
				}
			}
		}
		
		// 遷移
		else if(gamef == 4) {
			// 選択ボタン検出前
			if(pbn == -1) {
				// Only Button_Start (retry, pbn 0) and Button_STest (back to the title, pbn 1) are
				// recognised here.
				if(Input.GetMouseButtonDown(0)) {
					// タッチ位置取得
					tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// 当たり判定
					col = Physics2D.OverlapPoint(tp);
					// null判定
					if(col != null) {
						// Hit時
						if(col.gameObject.tag == "Button_Start") {
							// buttonSR keeps this sprite for the blink. pbc drops from 105, and
							// (pbc-45)%10 is 9 at 104, 94, and so on (grey) and 4 at 99, 89, and
							// so on (white). The sprite therefore flips every 5 frames until pbc
							// reaches 45.
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							// SE「選択時」
							soundM.sePlay(1,0.75f);
							// ボタン選択格納域に格納
							pbn = 0;
						}
						// Hit時
						if(col.gameObject.tag == "Button_STest") {
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							// SE「決定時」
							soundM.sePlay(2,0.75f);
							// ボタン選択格納域に格納
							pbn = 1;
						}
					}
				}
			}
			// ボタン選択後の処理
			else {
				// 選択カウンタ更新
				pbc--;
				// 点滅処理
				if(pbc > 45) {
					// 暗
					if((pbc-45)%10 == 9) {
						// 文字列色変更
						buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
					}
					// 明
					else if((pbc-45)%10 == 4) {
						// 文字列色変更
						buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
					}
				}
				// フェード開始
				else if(pbc == 45) {
					// リトライ
					if(pbn == 0) {
						// アクティブ解除
						btnGO[0].SetActive(false);
						// Retry stays in this scene: the buttons hide, the result text clears and
						// NumReset starts a new round at the countdown. pbn goes back to -1, so
						// the branch that loads the title is not reached.
						btnGO[1].SetActive(false);
						GameObject.Find("CharParent_CountD").GetComponent<CharParent>().ClrText();
						// ボタン選択格納域初期化
						pbn = -1;
						// ボタン選択カウンタ初期化
						pbc = 105;
						// ゲーム開始
						gamef = 0;
						// 各数値初期状態リセット
						NumReset();
					}
					// タイトルへ
					else {
						// The fade-out starts now. When pbc reaches 0, 45 frames later,
						// SoundManager is kept across the load, the music stops and the title
						// scene loads.
						FadeChange.isFadeOut = true;
					}
				}
				// カウンタ0でシーン移行
				else if(pbc <= 0) {
					// SoundManager の引継ぎ
					DontDestroyOnLoad (GameObject.Find("SoundManager"));
					// BGM停止
					soundM.bgmStop();
					// シーンロード
					Application.LoadLevel("title");
				}
			}
		}
	}
}
