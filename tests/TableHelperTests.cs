/*
 * Checks title building: the long form drops '#', the bracketed part and 'Deepstack' from the
 * name, then adds stakes, currency and game; the short form codes limit and game.
 */
using Xunit;

public class TableHelperTests
{
    [Fact]
    public void FormatTableTitleCleansTheNameAndAddsStakesAndGame()
    {
        Assert.Equal("TB Paris 3 Fast - $0.05/$0.1 USD - No Limit Hold'em ",
            TableHelper.FormatTableTitle("Paris #3 [ 20/40 BB ] Fast Deepstack", "0.05", "0.1", "Hold'em", "No Limit", "TB "));
    }

    [Fact]
    public void FormatShortTableTitleCodesLimitAndGame()
    {
        Assert.Equal("TB Paris 3 NLO 1$/2$", TableHelper.FormatShortTableTitle("Paris #3", "1", "2", "Omaha Hi", "NL", "TB "));
        Assert.Equal("TB Paris 3 PLO8 1$/2$", TableHelper.FormatShortTableTitle("Paris #3", "1", "2", "Omaha Hi-Lo", "PL", "TB "));
    }
}
