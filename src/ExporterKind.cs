/// <summary>
/// The rooms a hand comes from and the formats it is converted to. A target format shares its
/// number with the exporter that writes it.
/// </summary>
public enum ExporterKind
{
    Generic,
    PokerStars,
    PartyPoker,
    NetOnlyFormat,
    StreetSummaryFormat,
    TonyBet,
    GG,
    Tiger,
    AnteSite,
    AllInSite,
    DeadBlindSite,
    RemappedSeatsSite,
    NetAmountSiteA,
    NetAmountSiteB,
    Enpp,
    EnppAlt,
    Sta,
    Cheq,
    Pd,
    Wp,
    SummarySiteA,
    SummarySiteB,
    SummarySiteC,
    SummarySiteD,
    SummarySiteE,
    SummarySiteF,
    SummarySiteG,
    SummarySiteH,
    SummarySiteI,

    StarsFormat = PokerStars,
    NetAmountsFormat = PartyPoker
}
