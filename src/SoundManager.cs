using UnityEngine;

/// <summary>
/// Plays BGM and SE through the AudioSource on its GameObject; the clips are set in the scene.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	// BGM用クリップ配列
	public AudioClip[] bgm;
	// SE用クリップ配列
	public AudioClip[] se;
	
	// BGM再生(ループ)
	public void bgmPlay(int track, float volume) {
		AudioSource audioS = GetComponent<AudioSource>();
		audioS.clip = bgm[track];
		audioS.loop = true;
		audioS.volume = volume;
		audioS.Play();
	}
	
	// BGM停止
	public void bgmStop() {
		GetComponent<AudioSource>().Stop();
	}
	
	// SE再生
	public void sePlay(int track, float volume) {
		GetComponent<AudioSource>().PlayOneShot(se[track], volume);
	}
}
