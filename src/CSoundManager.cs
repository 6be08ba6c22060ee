/*
 * Plain-class singleton that owns two CPlayer instances, a looping one for music and a non-looping
 * one for effects, and applies pause, resume, stop and pitch to both together.
 */
using UnityEngine;

public class CSoundManager
{
	#region Members
	static private CSoundManager		mInstance;
	private	CPlayer						mSFXPlayer;
	private CPlayer						mMusicPlayer;
	#endregion
	
	#region Properties
	static public CSoundManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new CSoundManager();
				mInstance.Initialize();
			}
			
			return mInstance;
		}
	}

	public CPlayer MusicPlayer
	{
		get
		{
			return mMusicPlayer;	
		}
	}

	public CPlayer SFXPlayer
	{
		get
		{
			return mSFXPlayer;	
		}	
	}
	#endregion

	#region Methods
	void Initialize()
	{
		mMusicPlayer			= CPlayer.Create();
		// The storage name ties each player's volume to its own saved key, which keeps music and
		// effect volumes apart.
		mMusicPlayer.SetStorageName(CommonData._BGVolume);
		mMusicPlayer.SetLoopMode(true); 
		mMusicPlayer.gameObject.name = "MusicPlayer";
		mSFXPlayer				= CPlayer.Create();
		mSFXPlayer.SetStorageName(CommonData._FXVolume);
		mSFXPlayer.SetLoopMode(false);
		mSFXPlayer.gameObject.name = "SFXPlayer";
	}

	float						mfPitch = 1.0f;
	public float Pitch
	{
		get
		{
			return mfPitch;	
		}
		set
		{
			// The value is cached and then pushed to both players, so Pitch reads back the last
			// value set.
			mfPitch = value;
			mSFXPlayer.SetPitch(mfPitch);
			mMusicPlayer.SetPitch(mfPitch);
		}
	}

	public void OnPause()
	{
		mSFXPlayer.Pause();
		mMusicPlayer.Pause();
	}

	public void OnResume()
	{
		mSFXPlayer.Resume();
		mMusicPlayer.Resume();
	}

	public void OnStop() {
		mSFXPlayer.Stop();
		mMusicPlayer.Stop();
	}
	#endregion
}
