/*
 * Reads the hand-history folder, the optional save folder and the export kind from the command
 * line. If no save folder is given, it asks for one through a wizard seeded with the trackers'
 * import paths from the settings file. Each file the scanner reports as updated is then parsed,
 * converted and written under the same name in the save folder. The file's read position is
 * recorded only after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Converts the TonyBet hand histories of a folder that are new or changed since the last run:
/// TonyBetConverter &lt;hand-history folder&gt; [&lt;save folder&gt;] [PokerStars|Generic]
/// </summary>
internal static class Program
{
    [STAThread]
    internal static int Main(string[] args)
    {
        if (args.Length < 1 || args.Length > 3)
        {
            Console.Error.WriteLine("Usage: TonyBetConverter.exe <hand-history folder> [<save folder>] [PokerStars|Generic]");
            // Exit codes: 2 for bad arguments, 1 when no save folder was chosen, 0 after
            // converting.
            return 2;
        }
        if (!Directory.Exists(args[0]))
        {
            Console.Error.WriteLine("Hand-history folder \"{0}\" does not exist", args[0]);
            return 2;
        }
        ExporterKind kind = ExporterKind.PokerStars;
        HandHistoryConverter converter = null;
        // With no third argument the kind stays PokerStars. Otherwise it is parsed ignoring case,
        // so "generic" works too. A name that fails to parse, or a null from
        // ExporterFactory.Create, leaves converter null.
        if (args.Length < 3 || Enum.TryParse(args[2], true, out kind))
        {
            converter = ExporterFactory.Create(kind);
        }
        if (converter == null)
        {
            Console.Error.WriteLine("Unknown export kind \"{0}\": use PokerStars or Generic", args[2]);
            return 2;
        }
        string saveFolder = args.Length > 1 ? args[1] : null;
        if (saveFolder == null)
        {
            using (SavePathWizardForm wizard = new SavePathWizardForm())
            {
                if (wizard.ShowConfigurationDialog(LoadSources(), "TonyBet") != DialogResult.OK || string.IsNullOrEmpty(wizard.SavePath))
                {
                    Console.Error.WriteLine("No save folder was chosen; nothing was converted");
                    return 1;
                }
                saveFolder = wizard.SavePath;
            }
        }
        // Does nothing when the folder already exists.
        Directory.CreateDirectory(saveFolder);

        HandHistoryScanner scanner = new HandHistoryScanner(args[0], true);
        HandHistoryParser parser = new HandHistoryParser();
        foreach (HandHistoryScanner.ScannedFile file in scanner.GetUpdatedFiles())
        {
            // A null result counts as no hands, so the converter still runs and an output file is
            // still written.
            List<HandData> hands = parser.ParseFile(file.File.FullName) ?? new List<HandData>();
            ArrayList lines = converter.ConvertHands(hands);
            string output = Path.Combine(saveFolder, file.File.Name);
            // append is false, so an earlier output of the same name is overwritten.
            using (StreamWriter writer = new StreamWriter(output, false))
            {
                foreach (object line in lines)
                {
                    writer.WriteLine(line);
                }
            }
            // Recorded only after the output is written, so a file whose conversion throws is not
            // marked as read.
            scanner.SetReadPosition(file.File, file.EndReadPos);
            // The count leaves out null entries in the list.
            Console.WriteLine("{0}: {1} hands -> {2}", file.File.FullName, hands.FindAll(hand => hand != null).Count, output);
        }
        return 0;
    }

    /// <summary>
    /// The hand trackers' import paths from the settings file. PokerTrackerPaths is written as
    /// "room=path|path;room=path".
    /// </summary>
    private static HandHistorySources LoadSources()
    {
        HandHistorySources sources = new HandHistorySources();
        sources.HoldemManager1Path = ConfigurationManager.AppSettings["HoldemManager1Path"];
        sources.HoldemManager2Path = ConfigurationManager.AppSettings["HoldemManager2Path"];
        sources.PokerTrackerPaths = new Dictionary<string, List<string>>();
        foreach (string room in (ConfigurationManager.AppSettings["PokerTrackerPaths"] ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // Splitting into at most two parts keeps an '=' inside a path. An entry with no '=' is
            // skipped, and a repeated room keeps its last entry. For example, "A=D:\x|E:\y;B=F:\z"
            // gives A with two paths and B with one.
            string[] parts = room.Split(new char[] { '=' }, 2);
            if (parts.Length == 2)
            {
                sources.PokerTrackerPaths[parts[0].Trim()] = new List<string>(parts[1].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
        return sources;
    }
}
