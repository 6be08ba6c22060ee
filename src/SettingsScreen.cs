/*
 * Provides a simpler settings screen. It flips the "MusicStatus" and "SoundStatus" values in
 * PlayerPrefs between 0 and 1 and logs each new value. Its back button re-enables interactions
 * before closing the screen by its transform name. The remaining overrides only forward to
 * ItemsManager.
 */
using UnityEngine;

public class SettingsScreen : ItemsManager
{
    #region Screen States

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void Close()
    {
        base.Close();
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }
    public override void EnableUIInteractions()
    {
        base.EnableUIInteractions();
    }
    public override void DisableUIInteractions()
    {
        base.DisableUIInteractions();
    }
    public override void OnBackButtonPressed()
    {
        base.OnBackButtonPressed();
    }

    #endregion Screen States

    #region Input Related

    public override void OnSelectedEvent(GameObject pObject)
    {
        // if input has already been served for the day
        // ignore any future inputs untill screen is active
        if (State != eUI_ITEMS_MANAGER_STATE.Settled)
            return;

        base.OnSelectedEvent(pObject);
        if (pObject.name == "MusicBtn")
        {
            ChangeMusicStatus();
        }
        // This screen listens for "SoundBtn", not the "SFXBtn" name that SettingsSCreenUIManager
        // uses.
        if (pObject.name == "SoundBtn")
        {
            ChangeSoundStatus();
        }
        if (pObject.name == "BackBtn")
        {
            // Interactions are re-enabled before the screen closes.
            EnableUIInteractions();
            _ScreenManager.CloseScreen(transform.name);
        }
    }

   void ChangeMusicStatus()
    {
        // A key that was never written reads as 0, so the first press stores 1. Any nonzero value
        // flips back to 0.
        if(PlayerPrefs.GetInt("MusicStatus") == 0)
        {
            PlayerPrefs.SetInt("MusicStatus", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicStatus", 0);
        }
        Debug.Log("Music Status" +PlayerPrefs.GetInt("MusicStatus"));
    }

    void ChangeSoundStatus()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            PlayerPrefs.SetInt("SoundStatus", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundStatus", 0);
        }
        Debug.Log("SoundStatus" + PlayerPrefs.GetInt("SoundStatus"));
    }


    #endregion Input Related

    #region Animations Related

    public override void OnEntryAnimationCompleted()
    {
        base.OnEntryAnimationCompleted();
    }

    public override void OnExitAnimationCompleted()
    {
        base.OnExitAnimationCompleted();
    }

    #endregion Animations Related
}
