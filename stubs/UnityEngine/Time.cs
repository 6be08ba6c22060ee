// Stand-in for UnityEngine.Time: each frame of the Engine lasts 0.02 s of real time and 0.02 * timeScale of game
// time; inside the fixed step deltaTime is the fixed step.
namespace UnityEngine
{
	public static class Time
	{
		const float kFrame = 0.02f;
		internal static double sTime;
		internal static bool sInFixedStep;
		static float sDelta;

		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = kFrame;
		public static float deltaTime => sInFixedStep ? fixedDeltaTime : sDelta;
		public static float time => (float)sTime;

		internal static void BeginFrame()
		{
			sDelta = kFrame * timeScale;
			sTime += sDelta;
		}

		internal static void Reset()
		{
			sTime = 0;
			sDelta = 0;
			sInFixedStep = false;
			timeScale = 1f;
			fixedDeltaTime = kFrame;
		}
	}
}
