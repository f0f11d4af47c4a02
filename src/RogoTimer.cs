/*
 * Counts frames for a logo screen: fade in on frame 1, fade out at frame 200, and load the title
 * scene at frame 240.
 */
using UnityEngine;

public class RogoTimer : MonoBehaviour {
	
	// 各フレームカウンタ用変数
	int rogocnt;
	
	void Start () {
		// rogocnt初期化
		rogocnt = 0;
	}
	
	void Update () {
		// rogocount加算
		rogocnt++;
		// フレーム判定
		if(rogocnt == 1) {
			// フェードイン再生
			FadeChange.isFadeIn = true;
		}
		else if(rogocnt == 200) {
			// フェードアウト再生
			FadeChange.isFadeOut = true;
		}
		else if(rogocnt == 240) {
			// シーン読み込みメソッド
			Application.LoadLevel("title");
		}
	}
}
