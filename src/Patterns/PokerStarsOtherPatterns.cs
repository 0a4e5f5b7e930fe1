/*
 * Recognizes the header line that starts a hand record and captures its hand number, pairing a
 * fixed pattern with a factory whose runner performs the matching.
 */
using System.Text.RegularExpressions;
namespace PokerStars.OtherPatterns
{
	public class HandStartMarker: System.Text.RegularExpressions.Regex
	{
		public HandStartMarker()
		{
			// For example, "PokerStars Hand #12345:" matches in any letter case and captures 12345
			// as group 1.
			this.pattern = "(?:PokerStars)\\s(?:Game|Hand)\\s\\#(\\d+)\\:";
			this.roptions = System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			this.factory = new HandStartMarkerFactory164();
			// Two groups: the whole match (group 0) plus the captured digits.
			this.capsize = 2;
			InitializeReferences();
		}
	}
	
	#region Implementing classes
	
	
	class HandStartMarkerFactory164: System.Text.RegularExpressions.RegexRunnerFactory
	{
		protected override System.Text.RegularExpressions.RegexRunner CreateInstance()
		{
			return new HandStartMarkerRunner164();
		}
	}
	#endregion Implementing classes
}
