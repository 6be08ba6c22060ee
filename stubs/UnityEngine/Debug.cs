// Stand-in for UnityEngine.Debug: Log writes the message as a line to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object pMessage) => System.Console.WriteLine(pMessage == null ? "Null" : pMessage.ToString());
	}
}
