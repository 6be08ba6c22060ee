/*
 * Draws a numbered 50-pixel button per clip along the bottom edge; pressing one plays that clip.
 */
using UnityEngine;

public class CheckBGMusic : MonoBehaviour {

	public AudioClip[] _AudioClips;
	
	void OnGUI() {
		for(int i=0; i<_AudioClips.Length; i++) {
			if(GUI.Button(new Rect(i * 50, Screen.height - 50, 50, 50), "" + i)) {
				GetComponent<AudioSource>().clip = _AudioClips[i];
				GetComponent<AudioSource>().Play();
			}
		}
	}
}
