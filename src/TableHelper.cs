using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text.RegularExpressions;

using System.Threading;

public class TableHelper
{
	public delegate void StatusHandler([MarshalAs(UnmanagedType.U1)] bool active);

	[return: MarshalAs(UnmanagedType.U1)]
	public delegate bool KeepRunningCheck();

	/// <summary>
	/// Groups: table name ending in a Roman numeral, limit, game, small blind, big blind and an
	/// optional ante; the currency sign before each amount is matched by the lazy optional
	/// character.
	/// </summary>
	public static Regex TableTitlePattern = new Regex("(.+\\s[IVX]+)\\s\\-\\s(NL|PL|FL)\\s(Hold\\'em|Omaha)\\s\\-\\sBlinds\\s.??([\\d,.\\s]+)\\/.??([\\d,.\\s]+)(?:\\s?Ante\\s?.??([\\d,.\\s]+))?", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	public static Regex TournamentTitlePattern = new Regex("(.+?)\\s(\\d+?)\\s\\-\\s(NL|PL|FL)\\s(Hold\\'em|Omaha)\\s\\-\\sBlinds\\s(\\d+?)\\/(\\d+)\\s*(?:Ante\\s(\\d+))*", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	public KeepRunningCheck KeepRunning;

	private StatusHandler statusHandler;

	private Process process;

	[DllImport("user32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	private static extern int GetWindowTextLength(int HWnd);

	[DllImport("user32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	private static extern int GetWindowText(int HWnd, [MarshalAs(UnmanagedType.LPWStr)] string lpWindowText, int nMaxCount);

	[DllImport("kernel32", CharSet = CharSet.Unicode)]
	public static extern bool SetDllDirectory(string path);

	[DllImport("HudSupportTools.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	public static extern bool AttachHHReader(int handle, string path);

	[DllImport("user32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	public static extern bool IsWindow(int HWnd);

	[DllImport("user32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
	public static extern bool SetWindowText(int HWND, [MarshalAs(UnmanagedType.LPWStr)] string LPString);

	public static string GetWindowTitle(int handle)
	{
		if (!IsWindow(handle))
		{
			return null;
		}
		int length = GetWindowTextLength(handle);
		if (length > 0)
		{
			// One extra character leaves room for the terminating null GetWindowText writes.
			int bufferSize = length + 1;
			string text = new string('\0', bufferSize);
			GetWindowText(handle, text, bufferSize);
			// Strips the null padding left after the text actually copied.
			return text.Replace("\0", "");
		}
		return null;
	}

	public static string FormatTableTitle(string tableName, string smallBlind, string bigBlind, string gameType, string limitType, string prefix)
	{
		if (limitType.Equals("Fixed"))
		{
			limitType = "Limit ";
		}
		string text = tableName;
		text = text.Replace("#", "").Replace("-", "").Replace(" Shortstack", "").Replace(" Middlestack", "")
			.Replace(" Deepstack", "");
		// A bracketed part like " [ 20/40 BB ] " is removed only when it holds both a BB mark and
		// a slash; the length of end minus start plus 2 ends the removal just before the closing
		// bracket.
		int start = text.IndexOf(" [ ");
		if (start > -1)
		{
			int end = text.IndexOf(" ] ");
			if (end > -1)
			{
				int length = end - start + 2;
				string bracketed = text.Substring(start, length);
				if (bracketed.Contains("BB") || bracketed.Contains("ББ"))
				{
					if (bracketed.Contains("/"))
					{
						text = text.Remove(start, length);
					}
				}
			}
		}
		text = text.Replace("[", "(").Replace("]", ")").Replace("/", "");
		text = TextNormalizer.NormalizeText(text);
		text = prefix + text;
		// The trailing space is part of the returned title.
		return string.Format("{0} - ${1}/${2} USD - {3} {4} ", text, smallBlind, bigBlind, limitType, gameType);
	}

	public static string FormatShortTableTitle(string tableName, string smallBlind, string bigBlind, string gameType, string limitType, string prefix)
	{
		string limitCode = "";
		// Russian limit and game names are mapped the same as English ones; unknown values leave
		// the code empty.
		if (limitType.Equals("NL") || limitType.Equals("БЛ") || limitType.Equals("No Limit"))
		{
			limitCode = "N";
		}
		if (limitType.Equals("L") || limitType.Equals("Л") || limitType.Equals("FL") || limitType.Equals("ФЛ") || limitType.Equals("Fixed"))
		{
			limitCode = "F";
		}
		if (limitType.Equals("PL") || limitType.Equals("ПЛ") || limitType.Equals("Pot Limit"))
		{
			limitCode = "P";
		}
		string gameCode = "";
		if (gameType.Equals("Holdem") || gameType.Equals("Hold'em") || gameType.Equals("Холдем"))
		{
			gameCode = "H";
		}
		if (gameType.Equals("Omaha") || gameType.Equals("Омаха"))
		{
			gameCode = "O";
		}
		if (gameType.Equals("Omaha Hi"))
		{
			gameCode = "O";
		}
		if (gameType.Equals("Omaha Hi-Lo") || gameType.Equals("Omaha Hi/Lo"))
		{
			gameCode = "O8";
		}
		string text = tableName;
		text = text.Replace("#", "").Replace("-", "").Replace(" Shortstack", "").Replace(" Middlestack", "")
			.Replace(" Deepstack", "");
		int start = text.IndexOf(" [ ");
		if (start > -1)
		{
			int end = text.IndexOf(" ] ");
			if (end > -1)
			{
				int length = end - start + 2;
				string bracketed = text.Substring(start, length);
				if (bracketed.Contains("BB") || bracketed.Contains("ББ"))
				{
					if (bracketed.Contains("/"))
					{
						text = text.Remove(start, length);
					}
				}
			}
		}
		text = text.Replace("[", "(").Replace("]", ")").Replace("/", "");
		text = TextNormalizer.NormalizeText(text);
		text = prefix + text;
		// Example: table "Aurora", blinds 1/2, NL Hold'em gives "Aurora NLH 1$/2$".
		return string.Format("{0} {3}L{4} {1}$/{2}$", text, smallBlind, bigBlind, limitCode, gameCode);
	}

	public static string FormatTournamentTitle(long tournamentId, string tournamentName, int tableNumber, string label, int smallBlind, int bigBlind, int ante)
	{
		string blinds = $"${smallBlind}/${bigBlind}";
		if (ante > 0)
		{
			// The ante is appended only when greater than zero.
			blinds += $" Ante ${ante}";
		}
		return string.Format("{0} - Blinds {1} - Tournament {4}{2} Table {3}", tournamentName, blinds, tournamentId, tableNumber, label);
	}

	public static string FormatShortTournamentTitle(long tournamentId, string tournamentName, int tableNumber, string label, int smallBlind, int bigBlind, int ante)
	{
		string blinds = $"${smallBlind}/${bigBlind}";
		if (ante > 0)
		{
			blinds += $"(${ante})";
		}
		return string.Format("Tour NLH {3} ID #{0} Table #{1} Blinds: {2}", tournamentId, tableNumber, blinds, label, tournamentName);
	}

	public TableHelper(StatusHandler statusHandler)
	{
		this.statusHandler = statusHandler;
	}

	/// <summary>
	/// Blocks the caller: reports active about every 600 ms, checks KeepRunning every 100 ms, and
	/// always reports inactive on exit.
	/// </summary>
	public void RunStatusLoop()
	{
		if (statusHandler != null)
		{
			DateTime lastReport = DateTime.Now;
			bool keepRunning = true;
			while (keepRunning)
			{
				if ((DateTime.Now - lastReport).TotalMilliseconds > 600.0)
				{
					try
					{
						statusHandler(true);
						lastReport = DateTime.Now;
					}
					catch (Exception ex)
					{
						Debug.WriteLine(ex);
					}
				}
				Thread.Sleep(100);
				try
				{
					// A throwing or missing KeepRunning ends the loop rather than spinning.
					keepRunning = KeepRunning();
					continue;
				}
				catch (Exception ex)
				{
					Debug.WriteLine(ex);
				}
				break;
			}
			try
			{
				statusHandler(false);
			}
			catch (Exception)
			{
			}
		}
	}

}
