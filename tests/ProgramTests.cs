using System.IO;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void Placeholder()
    {
        Assert.True(File.Exists("data/TonyBet.txt"));
    }
}
