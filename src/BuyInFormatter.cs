using System.Text;

/// <summary>
/// Writes tournament values as PokerStars writes them.
/// </summary>
internal static class BuyInFormatter
{
    private static readonly int[] Values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
    private static readonly string[] Numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

    /// <summary>
    /// The tournament level in Roman numerals, e.g. 14 gives "XIV". Level 0 (unknown) gives "".
    /// </summary>
    public static string Format(int level)
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < Values.Length; i++)
        {
            while (level >= Values[i])
            {
                text.Append(Numerals[i]);
                level -= Values[i];
            }
        }
        return text.ToString();
    }
}
