using UnityEngine;

/// <summary>
/// Full-screen black sprite: fades in (alpha 1 to 0) while isFadeIn and out (0 to 1) while
/// isFadeOut, 25 frames each way, then clears the flag.
/// </summary>
public class FadeChange : MonoBehaviour {
	
	// フェード要求
	public static bool isFadeIn;
	public static bool isFadeOut;
	
	// フェードカウンタ(25で真っ黒)
	int fadec;
	
	// 色変更用SpriteRendererクラス変数
	SpriteRenderer fadeSR;
	
	void Start () {
		fadeSR = GetComponent<SpriteRenderer>();
		// 黒から始める
		fadec = 25;
		fadeSR.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}
	
	void Update () {
		// フェードイン
		if(isFadeIn) {
			fadec--;
			if(fadec <= 0) {
				fadec = 0;
				isFadeIn = false;
			}
		}
		// フェードアウト
		else if(isFadeOut) {
			fadec++;
			if(fadec >= 25) {
				fadec = 25;
				isFadeOut = false;
			}
		}
		fadeSR.color = new Color(0.0f, 0.0f, 0.0f, fadec / 25.0f);
	}
}
