/// <summary>
/// Replaces ampersands, dots and carriage returns with underscores, and newlines with spaces.
/// </summary>
internal class TextSanitizer
{
	public static string SanitizeName(string name)
	{
		string result = name.Replace("&", "_");
		result = result.Replace(".", "_");
		result = result.Replace("\n", " ");
		return result.Replace("\r", "_");
	}
}
