/*
 * Registers its clips with the sound manager's players in Awake, optionally clearing them first,
 * then destroys its own object.
 */
using UnityEngine;

public class CPlayList : MonoBehaviour {
	
	public AudioClip[]	_MusicList;
	public AudioClip[]	_SFXList;
	public bool			_ClearPrevious;
	
	
	
	void Awake () {
		if(_ClearPrevious == true) {
			CSoundManager.Instance.MusicPlayer.Clear();
			CSoundManager.Instance.SFXPlayer.Clear();
		}
		
		CSoundManager.Instance.MusicPlayer.PreLoadClips(_MusicList);
		CSoundManager.Instance.SFXPlayer.PreLoadClips(_SFXList);
		
		Destroy(this.gameObject);
	}
}
