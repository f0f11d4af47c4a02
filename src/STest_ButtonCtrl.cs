/*
 * Runs the sound test screen: the object drifts as on the select screen, and BGM and SE track
 * numbers are cycled with on-screen buttons and played on demand. Only Button_OK leaves the
 * screen; its sprite blinks and fades out, then the title loads with SoundManager kept.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {
	
	// 音楽番号
	int bgmtrack;
	int setrack;

	// 移動用変数
	// x
	float scrx;
	// y
	float scry;
	// z
	float scrz;
	
	// 選択ボタン
	int pbn;
	// 選択ボタンカウンタ
	int pbc;
	
	// タッチ位置情報
	Vector2 tp;

	// 当たり判定
	Collider2D col;
	
	// 文字列更新用CharParentクラス変数
	CharParent charPBGM;
	CharParent charPSE;
	
	// ボタン色変更用SpriteRendererクラス変数
	SpriteRenderer buttonSR;
	
	// 各種SE再生用SoundManagerクラス変数
	SoundManager soundM;
	
	void Start () {
		// 文字列更新
		GameObject.Find("CharParent_STestNC").GetComponent<CharParent>().SetText("SOUND TEST",1.0f,1.0f,1.0f);
		GameObject.Find("CharParent_BGMNC").GetComponent<CharParent>().SetText("BGM",0.5f,0.5f,0.75f);
		GameObject.Find("CharParent_SENC").GetComponent<CharParent>().SetText("SE",0.75f,0.5f,0.5f);
		// オブジェクト格納
		charPBGM = GameObject.Find("CharParent_BGMTrack").GetComponent<CharParent>();
		charPSE = GameObject.Find("CharParent_SETrack").GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// BGM停止
		soundM.bgmStop();
		// BGM番号初期化
		bgmtrack = 0;
		setrack = 0;
		// 文字列初期化
		charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
		charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);
		// ボタン選択初期化
		pbn = -1; 
		// ボタン選択カウンタ初期化
		pbc = 105;
		// フェードイン再生
		FadeChange.isFadeIn = true;
	}
	
	void Update () {
		
		// ポジション変更
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		
		// 移動
		scrx -= 0.0025f;
		scry += 0.0025f;
		if(scrx <= -0.16f) {
			scrx = 0.16f;
		}
		if(scry >= 0.16f) {
			scry = -0.16f;
		}
		
		transform.position = new Vector3(scrx, scry, 0.0f);
		
		// ボタン選択前処理
		if(pbn == -1) {
			// マウスボタン判定
			if(Input.GetMouseButtonDown(0)) {
				// タッチ位置取得
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// 当たり判定
				col = Physics2D.OverlapPoint(tp);
				// null判定
				if(col != null) {
					// Hit時
					if(col.gameObject.tag == "Button_OK") {
						// Only this button sets pbn and buttonSR, so the track buttons act at once
						// and never start the exit sequence.
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(2,0.75f);
						// ボタン選択格納域に格納
						pbn = 0;
					}
					// Hit時
					if(col.gameObject.tag == "Button_BNext") {
						// BGM番号更新＋文字列更新
						bgmtrack = (bgmtrack+1)%3;
						charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
					}
					// Hit時
					if(col.gameObject.tag == "Button_BPrev") {
						// BGM番号更新＋文字列更新
						bgmtrack = (bgmtrack+2)%3;
						// bgmtrack cycles through 0, 1 and 2; adding 2 mod 3 steps back by one, so
						// 0 goes to 2.
						charPBGM.SetText(bgmtrack.ToString("D2"),1.0f,1.0f,1.0f);
					}
					// Hit時
					if(col.gameObject.tag == "Button_BPlay") {
						// BGM再生
						if(bgmtrack == 0) {
							// Track 0 means silence, while 1 and 2 play BGM 0 and 1, so the number
							// shown is one above the index passed to bgmPlay.
							soundM.bgmStop();
						}
						else {
							soundM.bgmPlay(bgmtrack-1,0.5f);
						}
					}
			        
					// Hit時
					if(col.gameObject.tag == "Button_SNext") {
						// SE番号更新＋文字列更新
						setrack = (setrack+1)%8;
						charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);
					}
					// Hit時
					if(col.gameObject.tag == "Button_SPrev") {
						// SE番号更新＋文字列更新
						setrack = (setrack+7)%8;
						// setrack runs from 0 to 7 and, unlike the BGM number, is passed to sePlay
						// unchanged; adding 7 mod 8 steps back by one, so 0 goes to 7.
						charPSE.SetText(setrack.ToString("D2"),1.0f,1.0f,1.0f);
					}
					// Hit時
					if(col.gameObject.tag == "Button_SPlay") {
						// SE再生
						soundM.sePlay(setrack,0.75f);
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
				// This follows the same blink and fade schedule as the select screen, but here the
				// music is stopped before SoundManager is kept and the title loads.
				FadeChange.isFadeOut = true;
			}
			// カウンタ0でシーン移行
			else if(pbc <= 0) {
				// BGM停止
				soundM.bgmStop();
				// SoundManager の引継ぎ
				DontDestroyOnLoad (GameObject.Find("SoundManager"));
				// シーンロード
				Application.LoadLevel("title");
			}
		}
	}
}
