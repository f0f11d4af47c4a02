using UnityEngine;

//フォントチップまとめ
public class CharParent : MonoBehaviour
{
	/// <summary>
	/// A character's index in this string is its font sprite number; a character not listed gives
	/// -1 and a blank chip.
	/// </summary>
	private static string _decode = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
	
	public void SetText(string text,float tr,float tg,float tb)
	{
		int idx = 0;
	
		// 文字列を1文字ずつ取り出す
		foreach (char c in text) {
			//子があるか
			GameObject child = null;

			//子があれば使い、なければ生成
			if (idx < transform.childCount)
			{
				child = transform.GetChild(idx).gameObject;
			}
			else
			{
				//生成
				GameObject prefab = Resources.Load("Prefabs/CharChip") as GameObject;
				// Chips sit 0.08 apart locally, so the fourth one (idx 3) is at x 0.24.
				Vector3 position = new Vector3(idx * 0.01f * 8f, 0, 0);

				child = Instantiate(prefab);

				child.transform.parent = transform;
				child.transform.localPosition = position;
				child.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			}

			//インデックスを取得
			int charidx = _decode.IndexOf(c);

			//フォントチップをゲット
			CharChip charChip = child.GetComponent<CharChip>();

			//文字を表示
			charChip.SetChar(charidx);

			//子のcolor変更
			child.GetComponent<SpriteRenderer>().color = new Color(tr,tg,tb,1);		

			idx++;
		}
	}

	//文字を消す
	public void ClrText()
	{
		foreach (Transform child in gameObject.transform)
		{
			// Destroy takes effect at the end of the frame.
			Destroy(child.gameObject);
		}
		// Let go of the chips now, so a SetText in this frame makes new ones.
		transform.DetachChildren();
	}
}
