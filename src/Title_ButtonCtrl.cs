using UnityEngine;

/// <summary>
/// Title screen: Start opens the game select and STest the sound test, after a blink and a fade.
/// </summary>
public class Title_ButtonCtrl : MonoBehaviour {
	
	// 選択ボタン
	int pbn;
	// 選択ボタンカウンタ
	int pbc;
	
	// タッチ位置情報
	Vector2 tp;

	// 当たり判定
	Collider2D col;
	
	// ボタン色変更用SpriteRendererクラス変数
	SpriteRenderer buttonSR;
	
	// 各種SE再生用SoundManagerクラス変数
	SoundManager soundM;
	
	void Start () {
		// オブジェクト格納
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// ボタン選択初期化
		pbn = -1; 
		// ボタン選択カウンタ初期化
		pbc = 105;
		// フェードイン再生
		FadeChange.isFadeIn = true;
	}
	
	void Update () {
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
					buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
				}
				// 明
				else if((pbc-45)%10 == 4) {
					buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
				}
			}
			// フェード開始
			else if(pbc == 45) {
				FadeChange.isFadeOut = true;
			}
			// カウンタ0でシーン移行
			else if(pbc <= 0) {
				// SoundManager の引継ぎ
				DontDestroyOnLoad (GameObject.Find("SoundManager"));
				// 選択したシーン読み込み
				if(pbn == 0) {
					Application.LoadLevel("lsel");
				}
				else {
					Application.LoadLevel("stest");
				}
			}
		}
	}
}
