using UnityEngine;

public class CommonData
{
    public static string _TotalCoins = "TotalCoins";
    public static string _BGVolume = "BGVolume";
    public static string _FXVolume = "SFXVolume";
    public static string _Tutorial = "Tutorial";
    public static string _WingsCount = "WingsCount";
    public static string _HeadStartCount = "HeadStartCount";

    public static string _GoogleSignIn = "GoogleSignIn";
    public static string _ScreenToLoad = "ScreenToLoad";

    //Google play services
    public static string _FirstGPAuthentication = "FirstGooglePlayAuthentication";
    public static string _AchievementData_Ios = "AchievementData_Ios";
    public static string _AchievementData_Android = "AchievementData_Android";
    public static string _ObjectiveData = "ObjectiveData";

    public static int _ContinuesReviveCount = 0;  // just remembers the revival cost count between sessions
    public static bool _MenuScene = true;    // flag to know we are in menu scene
}
