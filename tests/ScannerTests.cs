/*
 * Checks that the hand history scanner lists a file only when it has grown past its saved read
 * position, and that scanned files compare by path. The first test works in a new temporary folder
 * that it also makes the current directory. Afterwards it restores the directory and deletes the
 * folder.
 */
using System;
using System.IO;
using Xunit;

[Collection("CurrentDirectory")]
public class ScannerTests
{
    [Fact]
    public void AFileIsListedAgainOnlyAfterItGrows()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string file = Path.Combine(folder, "TonyBet.txt");
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt"), file);
        string current = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            HandHistoryScanner scanner = new HandHistoryScanner(folder, true);
            HandHistoryScanner.ScannedFile scanned = Assert.Single(scanner.GetUpdatedFiles());
            Assert.Equal(file, scanned.File.FullName);
            Assert.Equal(new FileInfo(file).Length, scanned.EndReadPos);
            scanner.SetReadPosition(scanned.File, scanned.EndReadPos);

            // A new scanner finds nothing, so the position saved by SetReadPosition outlasts the
            // scanner that saved it.
            Assert.Empty(new HandHistoryScanner(folder, true).GetUpdatedFiles());
            File.AppendAllText(file, Environment.NewLine);
            // One appended newline makes the file longer than the saved position, so the file is
            // listed again.
            Assert.Single(new HandHistoryScanner(folder, true).GetUpdatedFiles());
        }
        finally
        {
            Environment.CurrentDirectory = current;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void ScannedFilesCompareByPath()
    {
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt");
        HandHistoryScanner.ScannedFile scanned = new HandHistoryScanner.ScannedFile(file);
        Assert.Equal(0, scanned.CompareTo(new HandHistoryScanner.ScannedFile(file)));
        Assert.Equal(0, scanned.CompareTo(file));
    }
}
