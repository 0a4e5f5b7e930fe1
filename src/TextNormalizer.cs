/*
 * Rewrites hand-history text into a simpler form by mapping accented vowels and dotless i to plain
 * letters and line breaks to spaces. It then strips or swaps punctuation, stack-depth labels, a
 * bracketed section holding BB and a slash, and currency symbols. It also reads a pipe-delimited
 * amount value and appends an ID suffix to names.
 */
using System.Collections.Generic;
using System.Text;

internal class TextNormalizer
{
	private const string AmountTag = "|2bamount=";

	/// <summary>
	/// Built once when the type is initialized; characters absent from the map pass through
	/// unchanged.
	/// </summary>
	private static Dictionary<char, char> CharMap = BuildCharMap();

	private static Dictionary<char, char> BuildCharMap()
	{
		Dictionary<char, char> map = new Dictionary<char, char>();
		map.Add('ı', 'i');
		map.Add('ò', 'o');
		map.Add('ó', 'o');
		map.Add('ô', 'o');
		map.Add('õ', 'o');
		map.Add('ö', 'o');
		map.Add('Ò', 'O');
		map.Add('Ó', 'O');
		map.Add('Ô', 'O');
		map.Add('Õ', 'O');
		map.Add('Ö', 'O');
		map.Add('í', 'i');
		map.Add('Í', 'I');
		map.Add('è', 'e');
		map.Add('é', 'e');
		map.Add('ê', 'e');
		map.Add('ë', 'e');
		map.Add('È', 'E');
		map.Add('É', 'E');
		map.Add('Ê', 'E');
		map.Add('Ë', 'E');
		map.Add('\n', ' ');
		map.Add('\r', ' ');
		return map;
	}

	private TextNormalizer()
	{
	}

	public static string NormalizeText(string text)
	{
		StringBuilder builder = new StringBuilder();
		foreach (char c in text)
		{
			char replacement;
			builder.Append(CharMap.TryGetValue(c, out replacement) ? replacement : c);
		}
		string result = builder.ToString();
		result = result.Replace("#", "");
		result = result.Replace("-", "");
		result = result.Replace(" Shortstack", "");
		result = result.Replace(" Deepstack", "");
		result = result.Replace(" Middlestack", "");
		// Only the first " [ " and the first " ] " are used, and the span runs from the space
		// before '[' through ']'. For example, "NL [ 1/2 BB ] x" becomes "NL x".
		int start = result.IndexOf(" [ ");
		if (start > -1)
		{
			int end = result.IndexOf(" ] ");
			if (end > -1)
			{
				int length = end - start + 2;
				string bracketed = result.Substring(start, length);
				if ((bracketed.Contains("BB") || bracketed.Contains("ББ")) && bracketed.Contains("/"))
				{
					result = result.Remove(start, length);
				}
			}
		}
		// Slashes are dropped only after the bracket test, since that test relies on them.
		result = result.Replace("/", "");
		result = result.Replace("50bb", "50 b b");
		result = result.Replace("- [", "(");
		result = result.Replace("[", "(");
		result = result.Replace("]", ")");
		result = result.Replace("-", "");
		result = result.Replace("’", "");
		result = result.Replace(".", "");
		// Dots are already gone by this point, so "$0.50" ends up as "USD050".
		result = result.Replace("$", "USD");
		result = result.Replace("€", "EUR");
		result = result.Replace("Holdem:", "Holdem");
		result = result.Replace("Omaha:", "Omaha");
		return result.Replace("Omaha H/L:", "Omaha HL");
	}

	public static bool ContainsAmountTag(string text)
	{
		return text.Contains(AmountTag);
	}

	public static string GetAmountTag(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		int tagStart = text.IndexOf(AmountTag);
		if (tagStart > -1)
		{
			int valueStart = tagStart + AmountTag.Length;
			// A tag at the very end of the text has no value, and the method returns null.
			if (valueStart < text.Length)
			{
				// Searching from tagStart + 1 skips the tag's own leading pipe, so the next pipe
				// ends the value; with no further pipe, the value runs to the end.
				int valueEnd = text.IndexOf("|", tagStart + 1);
				if (valueEnd <= -1)
				{
					return text.Substring(valueStart);
				}
				return text.Substring(valueStart, valueEnd - valueStart);
			}
		}
		return null;
	}

	public static string AppendTableId(string name, string id)
	{
		id = "ID_" + id.Replace("-", "");
		return name + " " + id;
	}
}
