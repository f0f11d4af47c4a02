/*
 * Sets this object's sprite to the one named font_<idx> among all sprites loaded from Images/, or
 * null if absent.
 */
using System;
using UnityEngine;

//フォントチップ
public class CharChip : MonoBehaviour
{
	public void SetChar(int idx)
	{
		string filename = "font_" + idx;

		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		Sprite[] sprites = Resources.LoadAll<Sprite>("Images/");
		
		Sprite sprite = Array.Find(sprites, (Sprite s) => { return s.name.Equals(filename); });
		
		sr.sprite = sprite;
	}
}
