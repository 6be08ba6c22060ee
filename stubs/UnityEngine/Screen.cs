// Stand-in for UnityEngine.Screen: the size the host sets (1280 x 720 by default).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
