using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using NLog;

class HandHistoryScanner
{
    /// <summary>
    /// Scans a folder tree for hand-history files. Read positions are kept in memory for this
    /// session and in the scan database across restarts.
    /// </summary>
    private static Logger oLog = LogManager.GetLogger("Parsing.HandHistoryScanner");

    /// <summary>
    /// Datastructure to store a scanable file
    /// </summary>
    public class ScannedFile
    {
        public FileInfo File;
        public long StartReadPos;
        public long EndReadPos;

        public ScannedFile(string szFullName)
        {
            if (System.IO.File.Exists(szFullName))
            {
                File = new FileInfo(szFullName);
            }
            else
            {
                File = null;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A ScannedFile compares equal to a string or FileInfo with the same full path.
            // ArrayList.IndexOf calls Equals on the search value, so searching with a string finds
            // an entry, but a FileInfo uses FileInfo.Equals.
            if (obj.GetType() == typeof(string))
            {
                if (File != null)
                {
                    return File.FullName.Equals((string)obj);
                }
                return false;
            }
            else if (obj.GetType() == typeof(FileInfo))
            {
                if (File != null)
                {
                    return File.FullName.Equals(((FileInfo)obj).FullName);
                }
                return false;
            }

            return (this == obj);
        }

        /// <summary>
        /// Compares the full path with a string, or with the path of another ScannedFile; any
        /// other object is compared through its text.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            if (obj.GetType() == typeof(string))
            {
                if (File != null)
                {
                    return File.FullName.CompareTo((string)obj);
                }
                return -1;
            }
            else
            {
                return CompareTo(obj is ScannedFile ? ((ScannedFile)obj).File?.FullName : obj.ToString());
            }
        }
    }

    private string scanPath;
    private ScanDataStore dataStore;
    private string fileExtension;
    private ArrayList readFiles;

    /// <summary>
    /// Sets the format (==extension) of the files to scan
    /// </summary>
    /// <param name="szFormat"></param>
    public void SetFileExtension(string szFormat)
    {
        fileExtension = szFormat;
    }

    /// <summary>
    /// Lists all files which have been modified inside a given path
    /// </summary>
    /// <param name="szPath">path to scan</param>
    /// <returns>returns a List of ScannedFiles</returns>
    private List<ScannedFile> GetUpdatedFiles(string szPath)
    {
        oLog.Debug("Getting updated files for path \"{0}\"", szPath);

        List<ScannedFile> arFiles = new List<ScannedFile>();
        DirectoryInfo directory = new DirectoryInfo(szPath);
        directory.Refresh();

        FileInfo[] aFiles = directory.GetFiles("*." + fileExtension, SearchOption.AllDirectories);

        for (int dIndex = 0; dIndex < aFiles.Length; ++dIndex)
        {
            FileInfo fFileInfo = aFiles[dIndex];

            // The search uses the full path string, so entries are matched through
            // ScannedFile.Equals on the stored item.
            int dIndexOfFile = readFiles.IndexOf(fFileInfo.FullName);

            fFileInfo.Refresh();

            if (dIndexOfFile > -1)
            {
                ScannedFile coScanFile = (ScannedFile)readFiles[dIndexOfFile];

                bool blIsUpdated = false;
                bool blHasToBeScanned = false;

                // A later creation time means the file was recreated, so it is read again from
                // offset 0 up to its current length.
                if (coScanFile.File.CreationTime < fFileInfo.CreationTime)
                {
                    oLog.Debug("File \"{0}\" is new", fFileInfo.FullName);
                    blHasToBeScanned = true;
                }

                if (coScanFile.File.LastAccessTime < fFileInfo.LastAccessTime ||
                    coScanFile.File.LastWriteTime < fFileInfo.LastWriteTime ||
                    coScanFile.EndReadPos < fFileInfo.Length
                )
                {
                    oLog.Debug("File \"{0}\" is updated", fFileInfo.FullName);
                    blIsUpdated = true;
                }

                // The FileInfo is replaced before the position branches, so the next pass compares
                // against the time stamps seen now.
                coScanFile.File = fFileInfo;

                if (blHasToBeScanned)
                {
                    coScanFile.StartReadPos = 0;
                    coScanFile.EndReadPos = fFileInfo.Length;
                }
                else if (blIsUpdated)
                {
                    // For growth or a newer time stamp, reading continues from the saved
                    // StartReadPos up to the new length.
                    coScanFile.EndReadPos = fFileInfo.Length;
                }
                else
                {
                    // File is unchanged, skip it
                    continue;
                }

                oLog.Debug("Adding updated file \"{2}\", startReadPos: {0}, endReadPos: {1}", coScanFile.StartReadPos, coScanFile.EndReadPos, fFileInfo.FullName);
                arFiles.Add((ScannedFile)readFiles[dIndexOfFile]);
            }
            else
            {
                ScannedFile coScanFile = new ScannedFile(fFileInfo.FullName);
                // The start position may be -1 when the database fails. The value is logged but
                // used as it is.
                coScanFile.StartReadPos = dataStore.GetLastPosition(fFileInfo);

                long lStartReadPos = coScanFile.StartReadPos;
                if (lStartReadPos < 0)
                {
                    oLog.Warn("startReadPos from scandata is less than zero ({0})", lStartReadPos);
                }
                coScanFile.EndReadPos = fFileInfo.Length;

                if (dataStore.IsFileUpdated(fFileInfo))
                {
                    oLog.Debug("Adding updated file (from scandata) \"{2}\", startReadPos: {0}, endReadPos: {1}", coScanFile.StartReadPos, coScanFile.EndReadPos, fFileInfo.FullName);

                    arFiles.Add(coScanFile);
                }

                // Every file found is remembered in memory, even when it is unchanged. Later
                // passes then use the in-memory comparison instead of the database.
                readFiles.Add(coScanFile);
            }
        }
        oLog.Debug("Got {0} updated files", arFiles.Count);
        return arFiles;
    }

    /// <summary>
    /// Gets all updated files based on the given input path
    /// </summary>
    /// <returns>returns a List of ScannedFiles</returns>
    public List<ScannedFile> GetUpdatedFiles()
    {
        return GetUpdatedFiles(scanPath);
    }

    /// <summary>
    /// Stores the read position of a file of the readfile list
    /// </summary>
    /// <param name="fFileInfo">File</param>
    /// <param name="startReadPos">Last position read</param>
    public void SetReadPosition(FileInfo fFileInfo, long startReadPos)
    {
        // This looks the file up by FileInfo, not by path string, so the match depends on how
        // FileInfo.Equals behaves. When nothing matches, neither memory nor the database is
        // updated.
        int dIndexOfFile = readFiles.IndexOf(fFileInfo);
        if (dIndexOfFile > -1)
        {
            ScannedFile coScanFile = (ScannedFile)readFiles[dIndexOfFile];
            coScanFile.StartReadPos = startReadPos;
            // Start and end are set to the same value, so the file reads as fully consumed until
            // it grows.
            coScanFile.EndReadPos = startReadPos;

            dataStore.SaveFileState(fFileInfo, startReadPos);
        }
    }

    /// <summary>
    /// Scanner constructor
    /// </summary>
    /// <param name="szPath">Path to scan for hand histories</param>
    /// <param name="perPathStore">whether scanner info is stored in a file named after the path or in the common scandata file</param>
    public HandHistoryScanner(string szPath, bool perPathStore)
    {
        scanPath = szPath;

        if (perPathStore)
        {
            dataStore = new ScanDataStore(szPath);
        }
        else
        {
            dataStore = new ScanDataStore();
        }

        // Initialize is declared in the other part of the ScanDataStore partial class. A false
        // result stops construction with an exception.
        if (!dataStore.Initialize())
        {
            throw new Exception("Cannot initialize database for scandata");
        }

        readFiles = new ArrayList();
        // "txt" is the default extension and can be changed later with SetFileExtension.
        fileExtension = "txt";
    }

    /// <summary>
    /// Scanner constructor
    /// </summary>
    /// <param name="szPath">Path to scan for hand histories</param>
    public HandHistoryScanner(string szPath)
    {
        scanPath = szPath;
        dataStore = new ScanDataStore();

        if (!dataStore.Initialize())
        {
            throw new Exception("Cannot initialize database for scandata");
        }

        readFiles = new ArrayList();
        fileExtension = "txt";
    }
}
