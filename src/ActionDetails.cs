/// <summary>
/// Per-action data kept with a parsed action: timing, stake, balance, seat, position and all-in
/// state.
/// </summary>
public class ActionDetails
{
    public long Timestamp;
    public float Stake;
    public float Balance;
    public int SeatNumber;
    public int Position;
    public bool IsAllIn;
    public string Label;

    public ActionDetails()
    {
    }

    /// <summary>
    /// Copies the numeric fields and the all-in flag from the given instance.
    /// </summary>
    public ActionDetails(ActionDetails m)
    {
        this.Timestamp = m.Timestamp;
        this.Stake = m.Stake;
        this.Balance = m.Balance;
        this.SeatNumber = m.SeatNumber;
        this.Position = m.Position;
        this.IsAllIn = m.IsAllIn;
    }
}
