namespace PokerStars.OtherPatterns
{
	class HandStartMarkerRunner164: System.Text.RegularExpressions.RegexRunner
	{
		protected override void Go()
		{
		}

		protected override bool FindFirstChar()
		{
			return false;
		}

		protected override void InitTrackCount()
		{
		}
	}
}
