/*
 * The "Loading" scene: one object with LoadingScript, which starts the host page's services and
 * loads "MainMenu" once sign-in is answered.
 */
using UnityEngine;

public static class LoadingScene
{
	public static void Build()
	{
		SceneKit.Obj("LoadingScript").AddComponent<LoadingScript>();
	}
}
