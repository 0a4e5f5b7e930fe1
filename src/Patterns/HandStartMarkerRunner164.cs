using System.Globalization;
namespace PokerStars.OtherPatterns
{
	/// <summary>
	/// The runner of HandStartMarker, written by hand for its one pattern,
	/// "(?:PokerStars)\s(?:Game|Hand)\s\#(\d+)\:" with IgnoreCase, read left to right. Letters are
	/// compared lower-cased in the current culture, \s is one char.IsWhiteSpace character and \d
	/// one char.IsDigit character, as the regex engine reads them. The pattern has no anchors or
	/// lookbehind, so only runtext, runtextpos and runtextend are read; runtextbeg and
	/// runtextstart do not matter to it.
	/// </summary>
	class HandStartMarkerRunner164: System.Text.RegularExpressions.RegexRunner
	{
		/// <summary>
		/// The literal text every match starts with, in lower case.
		/// </summary>
		private const string Prefix = "pokerstars";

		/// <summary>
		/// Tries the pattern at runtextpos. On a match it captures group 1 (the hand number) and
		/// group 0, and leaves runtextpos at the end of the match, where Matches/NextMatch go on.
		/// Otherwise it captures nothing and leaves runtextpos as it was, and Scan moves on by one.
		/// \d+ is followed by ":", which is no digit, so the greedy digit run never backtracks.
		/// </summary>
		protected override void Go()
		{
			string runtext = this.runtext;
			int runtextend = this.runtextend;
			int start = this.runtextpos;
			int pos = start;
			if (!MatchText(runtext, ref pos, runtextend, Prefix) || !MatchSpace(runtext, ref pos, runtextend))
			{
				return;
			}
			if (!MatchText(runtext, ref pos, runtextend, "game") && !MatchText(runtext, ref pos, runtextend, "hand"))
			{
				return;
			}
			if (!MatchSpace(runtext, ref pos, runtextend) || !MatchText(runtext, ref pos, runtextend, "#"))
			{
				return;
			}
			int numberStart = pos;
			while (pos < runtextend && char.IsDigit(runtext[pos]))
			{
				pos++;
			}
			int numberEnd = pos;
			if (numberEnd == numberStart || !MatchText(runtext, ref pos, runtextend, ":"))
			{
				return;
			}
			this.Capture(1, numberStart, numberEnd);
			this.Capture(0, start, pos);
			this.runtextpos = pos;
		}

		/// <summary>
		/// Moves runtextpos to the next place at or after it where the prefix stands and returns
		/// true; when there is none, moves it to runtextend and returns false.
		/// </summary>
		protected override bool FindFirstChar()
		{
			for (int candidate = this.runtextpos; candidate <= this.runtextend - Prefix.Length; candidate++)
			{
				int pos = candidate;
				if (MatchText(this.runtext, ref pos, this.runtextend, Prefix))
				{
					this.runtextpos = candidate;
					return true;
				}
			}
			this.runtextpos = this.runtextend;
			return false;
		}

		/// <summary>
		/// The backtracking slots the regex writer counts for this pattern; Scan sizes runtrack and
		/// runstack from it.
		/// </summary>
		protected override void InitTrackCount()
		{
			this.runtrackcount = 8;
		}

		/// <summary>
		/// Whether the text at pos reads the lower-case literal, ignoring case; moves pos past it
		/// only when it does.
		/// </summary>
		private static bool MatchText(string text, ref int pos, int end, string literal)
		{
			if (end - pos < literal.Length)
			{
				return false;
			}
			CultureInfo culture = CultureInfo.CurrentCulture;
			for (int i = 0; i < literal.Length; i++)
			{
				if (char.ToLower(text[pos + i], culture) != literal[i])
				{
					return false;
				}
			}
			pos += literal.Length;
			return true;
		}

		/// <summary>
		/// Whether one whitespace character stands at pos; moves pos past it only when it does.
		/// </summary>
		private static bool MatchSpace(string text, ref int pos, int end)
		{
			if (pos >= end || !char.IsWhiteSpace(text[pos]))
			{
				return false;
			}
			pos++;
			return true;
		}
	}
}
