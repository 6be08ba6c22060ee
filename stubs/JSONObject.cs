// Stand-in for the JSONObject library the scripts use: a small real JSON parser and printer (objects keep their
// keys in order in keys/list, numbers are doubles), with only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public string str;
	public double n;
	public bool b;
	public List<JSONObject> list;
	public List<string> keys;

	public JSONObject() { }

	public JSONObject(Type pType)
	{
		type = pType;
		if (type == Type.ARRAY || type == Type.OBJECT) list = new List<JSONObject>();
		if (type == Type.OBJECT) keys = new List<string>();
	}

	public JSONObject(string pJson) : this(pJson, -2, false, false) { }

	// maxDepth, storeExcessLevels and strict are taken as the callers pass them; the whole text is parsed.
	public JSONObject(string pJson, int pMaxDepth, bool pStoreExcessLevels, bool pStrict)
	{
		int lIndex = 0;
		JSONObject lParsed = ParseValue(pJson, ref lIndex);
		SkipSpace(pJson, ref lIndex);
		if (lIndex != pJson.Length) throw new FormatException("JSONObject: text after the value at " + lIndex);
		type = lParsed.type; str = lParsed.str; n = lParsed.n; b = lParsed.b; list = lParsed.list; keys = lParsed.keys;
	}

	#region Building
	public void Add(JSONObject pObject)
	{
		if (type == Type.NULL) type = Type.ARRAY;
		if (list == null) list = new List<JSONObject>();
		list.Add(pObject);
	}

	public void AddField(string pName, JSONObject pObject)
	{
		if (type == Type.NULL) type = Type.OBJECT;
		if (list == null) list = new List<JSONObject>();
		if (keys == null) keys = new List<string>();
		keys.Add(pName);
		list.Add(pObject);
	}

	public void AddField(string pName, string pValue) { AddField(pName, new JSONObject { type = Type.STRING, str = pValue }); }
	public void AddField(string pName, int pValue) { AddField(pName, new JSONObject { type = Type.NUMBER, n = pValue }); }
	public void AddField(string pName, bool pValue) { AddField(pName, new JSONObject { type = Type.BOOL, b = pValue }); }

	public JSONObject GetField(string pName)
	{
		if (type != Type.OBJECT || keys == null) return null;
		int lIndex = keys.IndexOf(pName);
		return lIndex < 0 ? null : list[lIndex];
	}
	#endregion

	#region Printing
	public string print() { return Print(); }

	public string Print()
	{
		StringBuilder lBuilder = new StringBuilder();
		PrintTo(lBuilder);
		return lBuilder.ToString();
	}

	void PrintTo(StringBuilder pBuilder)
	{
		switch (type)
		{
			case Type.STRING: PrintString(pBuilder, str); break;
			case Type.NUMBER:
				if (Math.Floor(n) == n && Math.Abs(n) < 1e15) pBuilder.Append(((long)n).ToString(CultureInfo.InvariantCulture));
				else pBuilder.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: pBuilder.Append(b ? "true" : "false"); break;
			case Type.ARRAY:
				pBuilder.Append('[');
				for (int i = 0; list != null && i < list.Count; i++)
				{
					if (i > 0) pBuilder.Append(',');
					list[i].PrintTo(pBuilder);
				}
				pBuilder.Append(']');
				break;
			case Type.OBJECT:
				pBuilder.Append('{');
				for (int i = 0; list != null && i < list.Count; i++)
				{
					if (i > 0) pBuilder.Append(',');
					PrintString(pBuilder, keys[i]);
					pBuilder.Append(':');
					list[i].PrintTo(pBuilder);
				}
				pBuilder.Append('}');
				break;
			default: pBuilder.Append("null"); break;
		}
	}

	static void PrintString(StringBuilder pBuilder, string pText)
	{
		pBuilder.Append('"');
		foreach (char c in pText ?? string.Empty)
		{
			switch (c)
			{
				case '"': pBuilder.Append("\\\""); break;
				case '\\': pBuilder.Append("\\\\"); break;
				case '\n': pBuilder.Append("\\n"); break;
				case '\r': pBuilder.Append("\\r"); break;
				case '\t': pBuilder.Append("\\t"); break;
				case '\b': pBuilder.Append("\\b"); break;
				case '\f': pBuilder.Append("\\f"); break;
				default:
					if (c < ' ') pBuilder.Append("\\u").Append(((int)c).ToString("x4"));
					else pBuilder.Append(c);
					break;
			}
		}
		pBuilder.Append('"');
	}
	#endregion

	#region Parsing
	static void SkipSpace(string pText, ref int pIndex)
	{
		while (pIndex < pText.Length && char.IsWhiteSpace(pText[pIndex])) pIndex++;
	}

	static FormatException Error(string pWhat, int pIndex) { return new FormatException("JSONObject: " + pWhat + " at " + pIndex); }

	static JSONObject ParseValue(string pText, ref int pIndex)
	{
		SkipSpace(pText, ref pIndex);
		if (pIndex >= pText.Length) throw Error("value expected", pIndex);
		char c = pText[pIndex];
		if (c == '{')
		{
			JSONObject lObject = new JSONObject(Type.OBJECT);
			pIndex++;
			SkipSpace(pText, ref pIndex);
			if (pIndex < pText.Length && pText[pIndex] == '}') { pIndex++; return lObject; }
			while (true)
			{
				SkipSpace(pText, ref pIndex);
				if (pIndex >= pText.Length || pText[pIndex] != '"') throw Error("key expected", pIndex);
				string lKey = ParseString(pText, ref pIndex);
				SkipSpace(pText, ref pIndex);
				if (pIndex >= pText.Length || pText[pIndex] != ':') throw Error("':' expected", pIndex);
				pIndex++;
				lObject.AddField(lKey, ParseValue(pText, ref pIndex));
				SkipSpace(pText, ref pIndex);
				if (pIndex < pText.Length && pText[pIndex] == ',') { pIndex++; continue; }
				if (pIndex < pText.Length && pText[pIndex] == '}') { pIndex++; return lObject; }
				throw Error("',' or '}' expected", pIndex);
			}
		}
		if (c == '[')
		{
			JSONObject lArray = new JSONObject(Type.ARRAY);
			pIndex++;
			SkipSpace(pText, ref pIndex);
			if (pIndex < pText.Length && pText[pIndex] == ']') { pIndex++; return lArray; }
			while (true)
			{
				lArray.Add(ParseValue(pText, ref pIndex));
				SkipSpace(pText, ref pIndex);
				if (pIndex < pText.Length && pText[pIndex] == ',') { pIndex++; continue; }
				if (pIndex < pText.Length && pText[pIndex] == ']') { pIndex++; return lArray; }
				throw Error("',' or ']' expected", pIndex);
			}
		}
		if (c == '"') return new JSONObject { type = Type.STRING, str = ParseString(pText, ref pIndex) };
		if (Word(pText, ref pIndex, "true")) return new JSONObject { type = Type.BOOL, b = true };
		if (Word(pText, ref pIndex, "false")) return new JSONObject { type = Type.BOOL, b = false };
		if (Word(pText, ref pIndex, "null")) return new JSONObject();
		int lStart = pIndex;
		while (pIndex < pText.Length && "+-0123456789.eE".IndexOf(pText[pIndex]) >= 0) pIndex++;
		double lNumber;
		if (pIndex == lStart || !double.TryParse(pText.Substring(lStart, pIndex - lStart), NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber))
			throw Error("value expected", lStart);
		return new JSONObject { type = Type.NUMBER, n = lNumber };
	}

	static bool Word(string pText, ref int pIndex, string pWord)
	{
		if (string.CompareOrdinal(pText, pIndex, pWord, 0, pWord.Length) != 0) return false;
		pIndex += pWord.Length;
		return true;
	}

	static string ParseString(string pText, ref int pIndex)
	{
		StringBuilder lBuilder = new StringBuilder();
		pIndex++;
		while (pIndex < pText.Length)
		{
			char c = pText[pIndex++];
			if (c == '"') return lBuilder.ToString();
			if (c != '\\') { lBuilder.Append(c); continue; }
			if (pIndex >= pText.Length) break;
			char e = pText[pIndex++];
			switch (e)
			{
				case 'n': lBuilder.Append('\n'); break;
				case 'r': lBuilder.Append('\r'); break;
				case 't': lBuilder.Append('\t'); break;
				case 'b': lBuilder.Append('\b'); break;
				case 'f': lBuilder.Append('\f'); break;
				case 'u':
					if (pIndex + 4 > pText.Length) throw Error("bad \\u escape", pIndex);
					lBuilder.Append((char)int.Parse(pText.Substring(pIndex, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					pIndex += 4;
					break;
				default: lBuilder.Append(e); break;
			}
		}
		throw Error("unterminated string", pIndex);
	}
	#endregion
}
