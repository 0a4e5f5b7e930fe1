/// <summary>
/// What one player did in a hand, gathered while the summary is built.
/// </summary>
public class PlayerSummary
{
    /// <summary>
    /// 1 for the small blind, 2 for the big blind, 0 otherwise
    /// </summary>
    public int BlindType;
    public string Cards;
    public ActionKind LastKind;
    public string SummaryText;
    public float TotalBet;
}
