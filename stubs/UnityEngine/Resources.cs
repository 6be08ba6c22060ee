// Stand-in for UnityEngine.Resources and TextAsset: Load(name) reads the file of that name from the folder
// "Resources" beside the running program (trying .json, .txt, .bytes and no extension) as a TextAsset.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string mText;
		public TextAsset(string pText) { mText = pText ?? ""; }
		public string text => mText;
		public override string ToString() => mText;
	}

	public static class Resources
	{
		public static Object Load(string pPath)
		{
			string tBase = Path.Combine(System.AppContext.BaseDirectory, "Resources", pPath);
			foreach(string tExtension in new[] { ".json", ".txt", ".bytes", "" })
				if(File.Exists(tBase + tExtension))
					return new TextAsset(File.ReadAllText(tBase + tExtension)) { name = Path.GetFileName(pPath) };
			return null;
		}
	}
}
