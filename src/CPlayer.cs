/*
 * Wraps one AudioSource on a persistent object, with a name-keyed clip table and volume and mute
 * settings saved to PlayerPrefs. Create builds the object and its source. SetStorageName should
 * follow, since it loads the saved values under its key and under the key plus "Mute" and applies
 * them. Clips are registered with PreLoadClips and played by name, either as a looping clip or as
 * a one-shot depending on loop mode.
 */
using UnityEngine;
using System.Collections;

public class CPlayer : MonoBehaviour {
	
	private AudioSource		mAudioSource;
	private bool			mbMute;
	private float			mfVolume	= 1.0f;
	private Hashtable		mClipTable	= new Hashtable();
	private string			mStorageName	= "Volume";
	private string			mMuteName		= "VolumeMute";
	
	
	
	public static CPlayer Create () {
		GameObject lGameObject	= new GameObject();
		lGameObject.name			= "AudioPlayer";
		CPlayer lPlayer			= lGameObject.AddComponent<CPlayer>();
		lPlayer.SetAudioSource(lGameObject.AddComponent<AudioSource>());
		DontDestroyOnLoad(lGameObject);
		
		return lPlayer;
	}
	
	
	
	public float Volume {
		get { return mfVolume; }
		set {
			mfVolume				= value;
			mAudioSource.volume	= mfVolume;
			// An empty storage name turns off saving, but the setting still applies to the source.
			if(mStorageName != string.Empty) {
				PlayerPrefs.SetFloat(mStorageName, mfVolume);
			}
		}
	}
	
	
	public bool Mute {
		get { return mbMute; }
		set {
			mbMute				= value;
			mAudioSource.mute	= mbMute;
			if(mMuteName != string.Empty) {
				PlayerPrefs.SetInt(mMuteName, (mbMute == true) ? 1 : 0);
			}
		}
	}
	
	

	/// <summary>
	/// Missing keys are written with defaults of volume 1 and unmuted, so later reads find them;
	/// for example, the name "Music" uses the keys "Music" and "MusicMute".
	/// </summary>
	public void SetStorageName ( string pStorageName ) {
		mStorageName	= pStorageName;
		mMuteName		= pStorageName + "Mute";
		
		mfVolume	= 1.0f;
		if(mStorageName != string.Empty) {
			if(PlayerPrefs.HasKey(mStorageName) == true) {
				mfVolume	= PlayerPrefs.GetFloat(mStorageName);
			}else {
				PlayerPrefs.SetFloat(mStorageName, mfVolume);
			}
		}

		mbMute	= false;
		if(mMuteName != string.Empty) {
			if(PlayerPrefs.HasKey(mMuteName) == true) {
				mbMute	= (PlayerPrefs.GetInt(mMuteName) == 1) ? true : false;
			}else {
				PlayerPrefs.SetInt(mMuteName, (mbMute == true) ? 1 : 0);
			}
		}
		
		mAudioSource.volume	= mfVolume;
		mAudioSource.mute		= mbMute;
	}
	
	
	public void SetAudioSource ( AudioSource pSource ) {
		mAudioSource				= pSource;
		mAudioSource.playOnAwake	= false;
	}
	
	
	public void SetLoopMode ( bool pbLoop ) {
		mAudioSource.loop	= pbLoop;
	}
	
	
	public void Play ( string pClipName ) {
		// An unregistered name plays nothing.
		if(mClipTable.Contains(pClipName)) {
			AudioClip lClip	= mClipTable[pClipName] as AudioClip;
			PlayClip(lClip);
		}
	}
	
	
	public void PreLoadClips ( AudioClip[] pClips ) {
		foreach(AudioClip lClip in pClips) {
			// Duplicates by clip name are skipped, so the first clip registered under a name wins.
			if(mClipTable.Contains(lClip.name) == false) {
				mClipTable.Add(lClip.name, lClip);
			}
		}
	}
	
	
	public void PlayClip ( AudioClip pClip ) {
		// Looping assigns the clip and restarts the source, replacing what played; otherwise
		// PlayOneShot layers the clip over any sound already playing.
		if(mAudioSource.loop == true) {
			mAudioSource.clip	= pClip;
			mAudioSource.Play();
		}else {
			mAudioSource.PlayOneShot(pClip);
		}
	}
	
	
	public void Pause () {
		mAudioSource.Pause();
	}
	
	
	public void Resume () {
		// Resume needs an assigned clip, so one-shots played in non-loop mode cannot be resumed.
		if(mAudioSource.clip != null) {
			mAudioSource.Play();
		}
	}
	
	
	public void Stop () {
		if(mAudioSource.isPlaying == true) {
			mAudioSource.Stop();
		}
	}
	
	
	public void Clear () {
		Stop();
		mAudioSource.clip	= null;
		mClipTable.Clear();
	}
	
	
	public void SetPitch ( float pPitchValue ) {
		mAudioSource.pitch	= pPitchValue;
	}
}
