// Shared by the tests: a fresh game started as the example starts it, with PlayerPrefs in memory.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	// Empties the engine and the prefs, then starts with "Loading" and runs to the main menu.
	public static Commands StartGame()
	{
		Fresh();
		return Program.Start();
	}

	// A new game from the menu into a run; pTutorial < 0 leaves the preference unset (the tutorial).
	public static Commands Play(int pTutorial)
	{
		Commands tCommands = StartGame();
		if (pTutorial >= 0) PlayerPrefs.SetInt(CommonData._Tutorial, pTutorial);
		Assert.Equal("", tCommands.Run("click PlayBtn"));
		Assert.True(RunUntil(() => Engine.LoadedSceneName == "GameScene" && Live<Player>() != null, 400));
		Engine.RunFrames(2);
		return tCommands;
	}

	// Empties the engine, the prefs and the statics that outlive a scene.
	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = null;
		PlayerPrefs.DeleteAll();
		HostPage.InAppPaid = false;
		CommonData._MenuScene = true;
		CommonData._ContinuesReviveCount = 0;
		Time.timeScale = 1f;
		UnityEngine.Random.InitState(1);
		// The sound manager is a plain singleton whose players died with the engine's objects.
		typeof(CSoundManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(MenuItemsManager).GetField("_FirstAuthenticationRequest", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
	}

	// Runs frames until the condition holds (at most pMax frames); true when it held.
	public static bool RunUntil(System.Func<bool> pCondition, int pMax = 3000)
	{
		for (int i = 0; i < pMax; i++)
		{
			if (pCondition()) return true;
			Engine.RunFrames(1);
		}
		return pCondition();
	}

	// The live (active) object's component of that class, or null.
	public static T Live<T>() where T : Component
	{
		return Engine.AllObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}
}
