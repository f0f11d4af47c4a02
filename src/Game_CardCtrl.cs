/*
 * Draws one playing card from two sprites: Card_0 is the card body and Card_1 is the face picture,
 * tinted by clr. Each frame it keeps Card_1 one step above Card_0 in sorting order while the card
 * is turned face up, and one step below while it is face down, following any change to sl.
 */
using UnityEngine;

public class Game_CardCtrl : MonoBehaviour {
	
	// ソート優先度
	public int sl;
	
	// カード番号
	public int num;
	
	// カード情報用Transformクラス変数
	Transform cardTR;
	
	// カード色情報用intクラス配列
	// 0:赤
	// 1:緑
	// 2:青
	public int[] clr = new int[3];
	
	// カード絵情報用SpriteRendererクラス配列
	// 0:カード用
	// 1:絵柄用
	SpriteRenderer[] crSR = new SpriteRenderer[2];
	
	void Start () {
		
		// オブジェクト格納
		cardTR = transform;
		crSR[0] = transform.Find("Card_0").GetComponent<SpriteRenderer>();
		crSR[1] = transform.Find("Card_1").GetComponent<SpriteRenderer>();
		// 絵情報の優先度初期化
		crSR[0].sortingOrder = sl;
		// カードが裏向き(回転のyが-0.9～0.9の間)の場合
		if(-0.9f < cardTR.rotation.y && cardTR.rotation.y < 0.9f) {
			// カード情報より優先度を下げる
			crSR[1].sortingOrder = crSR[0].sortingOrder-1;
		}
		// それ以外（表向きの状態）の場合
		else {
			// カード情報より優先度を上げる
			crSR[1].sortingOrder = crSR[0].sortingOrder+1;
		}
		// 絵情報の色初期化
		crSR[1].color = new Color(clr[0]/2.0f,clr[1]/2.0f,clr[2]/2.0f);
		// 絵情報の絵初期化
		Sprite[] sprites = Resources.LoadAll<Sprite>("Images/");
		// The face sprite is matched by name with num appended; for example, num 13 looks for
		// game_trump_13. Array.Find returns null if no sprite matches.
		crSR[1].sprite = System.Array.Find<Sprite>(sprites, sprite => sprite.name.Equals("game_trump_" + num.ToString()));
	}
	
	void Update () {
		
		// 優先度変更
		if(sl != crSR[0].sortingOrder) {
			// 絵情報の優先度をカード情報の差で変更
			crSR[1].sortingOrder += sl-crSR[0].sortingOrder;
			// カード情報の優先度変更
			crSR[0].sortingOrder = sl;
		}
		// 絵情報の優先度がカード情報より低い場合
		if(crSR[1].sortingOrder < crSR[0].sortingOrder) {
			// カードが表向き(回転のyが-0.9以下または0.9以上)になった場合
			if(!(-0.9f < cardTR.rotation.y && cardTR.rotation.y < 0.9f)) {
				// カード情報より優先度を上げる
				crSR[1].sortingOrder = crSR[0].sortingOrder+1;
			}
		}
		// 絵情報の優先度がカード情報より高い場合
		else {
			// カードが裏向き(回転のyが-0.9～0.9の間)になった場合
			if(-0.9f < cardTR.rotation.y && cardTR.rotation.y < 0.9f) {
				// カード情報より優先度を下げる
				crSR[1].sortingOrder = crSR[0].sortingOrder-1;
			}
		}
		
		// 絵の色変更
		if(clr[0]/2.0f != crSR[1].color.r || clr[1]/2.0f != crSR[1].color.g || clr[2]/2.0f != crSR[1].color.b) {
			crSR[1].color = new Color(clr[0]/2.0f,clr[1]/2.0f,clr[2]/2.0f);
		}
	}
}
