using System;

/// <summary>
/// Contains utility methods and fields for currency usages
/// </summary>
class CurrencyHelper {
    private static string[] codes;
    private static string[] symbols;

    /// <summary>
    /// The two arrays are parallel: the symbol at an index belongs to the code at that index, so
    /// they must be edited together.
    /// </summary>
    static CurrencyHelper() {
        codes = new string[3];
        codes[0] = "USD";
        codes[1] = "EUR";
        codes[2] = "GBP";
        symbols = new string[3];
        symbols[0] = "$";
        symbols[1] = "€";
        symbols[2] = "£";
    }
    /// <summary>
    /// finds a currency symbol by currency code
    /// </summary>
    /// <param name="code">currency code</param>
    /// <returns>found currency symbol or null</returns>
    public static string SymbolFor(string code) {
        if (code == null) {
            return null;
        }
        // The match is exact and case-sensitive, so "usd" yields null.
        int i = Array.IndexOf(codes, code);
        if (i > -1 && i < symbols.Length) {
            return symbols[i];
        }
        return null;
    }

    /// <summary>
    /// finds a currency code by its symbol
    /// </summary>
    /// <param name="symbol">currency symbol</param>
    /// <returns>found currency code or null</returns>
    public static string CodeFor(string symbol) {
        if (symbol == null) {
            return null;
        }
        int i = Array.IndexOf(symbols, symbol);
        if (i > -1 && i < codes.Length) {
            return codes[i];
        }
        return null;
    }
}
