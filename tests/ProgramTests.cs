using System;
using System.IO;
using Xunit;

/// <summary>
/// The program and the scanner keep their SQLite file in the current directory, so these tests run
/// one at a time in a temporary one.
/// </summary>
[CollectionDefinition("CurrentDirectory", DisableParallelization = true)]
public class CurrentDirectoryCollection
{
}

[Collection("CurrentDirectory")]
public class ProgramTests
{
    [Fact]
    public void MainConvertsTheFolderAndRefusesAMissingOne()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string folder = Path.Combine(root, "hh");
        string save = Path.Combine(root, "out");
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt"), Path.Combine(folder, "TonyBet.txt"));
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = root;
        try
        {
            Assert.Equal(0, Program.Main(new string[] { folder, save }));
            Assert.Contains("PokerStars Game #00000100001", File.ReadAllText(Path.Combine(save, "TonyBet.txt")));
            Assert.NotEqual(0, Program.Main(new string[] { Path.Combine(root, "missing"), save }));
        }
        finally
        {
            Environment.CurrentDirectory = current;
            Directory.Delete(root, true);
        }
    }
}
