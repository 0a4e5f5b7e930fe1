/// <summary>
/// The tournament data of a tournament hand: tournament id, buy-in, fee, blind level, table
/// number, whether it is a freeroll, and the tournament name.
/// </summary>
public class ActionDetails
{
    public long TournamentId;
    public float BuyIn;
    public float Fee;
    public int Level;
    public int TableNumber;
    public bool IsFreeroll;
    public string TournamentName;

    public ActionDetails()
    {
    }

    /// <summary>
    /// Copies the numeric fields and the freeroll flag from the given instance.
    /// </summary>
    public ActionDetails(ActionDetails m)
    {
        this.TournamentId = m.TournamentId;
        this.BuyIn = m.BuyIn;
        this.Fee = m.Fee;
        this.Level = m.Level;
        this.TableNumber = m.TableNumber;
        this.IsFreeroll = m.IsFreeroll;
    }
}
