/*
 * Runs the game select screen: the attached object drifts diagonally and wraps, and a click on a
 * tagged button stores a choice in pbn. After a choice the sprite blinks, a fade-out starts when
 * pbc reaches 45, and at pbc 0 SoundManager is kept across the load and the chosen scene is
 * loaded. While pbn is not -1, further clicks are ignored.
 */
using UnityEngine;

public class LSel_ButtonCtrl : MonoBehaviour {
	
	// 選択ボタン
	int pbn;
	// 選択ボタンカウンタ
	int pbc;
	
	// 移動用変数
	// x
	float scrx;
	// y
	float scry;
	// z
	float scrz;
	// タッチ位置情報
	Vector2 tp;

	// 当たり判定
	Collider2D col;
	
	// ボタン色変更用SpriteRendererクラス変数
	SpriteRenderer buttonSR;
	
	// 各種SE再生用SoundManagerクラス変数
	SoundManager soundM;
	
	void Start () {
		// 文字列更新
		GameObject.Find("CharParent_LSelNC").GetComponent<CharParent>().SetText("GAME SELECT",1.0f,1.0f,1.0f);
		// オブジェクト格納
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// BGM停止
		soundM.bgmStop();
		// ボタン選択初期化
		pbn = -1; 
		// ボタン選択カウンタ初期化
		pbc = 105;
		// フェードイン再生
		FadeChange.isFadeIn = true;
	}
	
	/// <summary>
	/// x falls and y rises by 0.0025 per frame, and each wraps across the range -0.16 to 0.16, a
	/// span covered in 128 frames. z is read, but the position is written back with z set to 0.
	/// </summary>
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
					if(col.gameObject.tag == "Button_Start") {
						// Each tag is tested separately; a collider has a single tag, so at most
						// one test matches a click. pbn 0 to 6 pick the games and 8 returns to the
						// title.
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 0;
					}
					// Hit時
					if(col.gameObject.tag == "Button_STest") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 1;
					}
					// Hit時
					if(col.gameObject.tag == "Button_BNext") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 2;
					}
					// Hit時
					if(col.gameObject.tag == "Button_BPrev") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 3;
					}
					// Hit時
					if(col.gameObject.tag == "Button_BPlay") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 4;
					}
					// Hit時
					if(col.gameObject.tag == "Button_SNext") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 5;
					}
					// Hit時
					if(col.gameObject.tag == "Button_SPrev") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(1,0.75f);
						// ボタン選択格納域に格納
						pbn = 6;
					}
					// Hit時
			        if(col.gameObject.tag == "Button_OK") {
						// OK plays SE 2, while every other button here plays SE 1.
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						// SE「選択時」
						soundM.sePlay(2,0.75f);
						// ボタン選択格納域に格納
						pbn = 8;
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
				// pbc counts down from 105, and (pbc-45)%10 turns the sprite grey at 104, 94, and
				// so on and white at 99, 89, and so on. The fade then begins here, and the load
				// follows 45 frames later.
				FadeChange.isFadeOut = true;
			}
			// カウンタ0でシーン移行
			else if(pbc <= 0) {
				// SoundManager の引継ぎ
				DontDestroyOnLoad (GameObject.Find("SoundManager"));
				// 遷移先で選択したシーン読み込み
				switch(pbn) {
					// Each pbn value maps to one scene name; the game scenes stop the music first,
					// while case 8 loads the title without stopping it.
					case 0:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gamei");
						break;
					case 1:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gameii");
						break;
					case 2:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gameiii");
						break;
					case 3:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gameiv");
						break;
					case 4:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gamev");
						break;
					case 5:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gamevi");
						break;
					case 6:
						// BGM停止
						soundM.bgmStop();
						// シーンロード
						Application.LoadLevel("gamevii");
						break;
					case 8:
						// シーンロード
						Application.LoadLevel("title");
						break;
				}
			}
		}
	}
}
