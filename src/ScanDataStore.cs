/*
 * Keeps, in a SQLite table named file_list, what a scanner last knew about each hand-history file.
 * Each row holds the file's creation, access and write times as whole seconds since 1970-01-01,
 * plus the byte position read up to. GetLastPosition and IsFileUpdated compare a file on disk with
 * its row, and SaveFileState inserts or updates that row. Each method opens the shared connection
 * if it is not open and closes it on every path past the open. Failures to open or query become
 * fallback return values rather than exceptions; an exception from the final write in
 * SaveFileState is the one that propagates.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;

internal partial class ScanDataStore
{
    private SQLiteConnection connection;

    private bool deleted;
    public bool _Deleted
    {
        get
        {
            return deleted;
        }

        set
        {
            deleted = value;
        }
    }

    /// <summary>
    /// Constructor. The database file is named after a hash of the given name and is opened or created automatically
    /// </summary>
    /// <param name="systemName">name the database file name is derived from</param>
    public ScanDataStore(string systemName)
    {
        // The file name is the MD5 of the UTF-8 name, written as 32 uppercase hex digits, plus
        // ".scandata". The same name therefore always finds the same database in the current
        // directory.
        string szFileName = "";
        foreach (byte bHashByte in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(systemName)))
        {
            szFileName += String.Format("{0:X2}", bHashByte);
        }
        szFileName += ".scandata";

        string szDataPath = Path.Combine(Environment.CurrentDirectory, szFileName);
        // A current directory on a UNC share starts with two backslashes, and two more are put in
        // front before the path goes into the connection string.
        if (szDataPath.StartsWith("\\\\"))
        {
            szDataPath = "\\\\" + szDataPath;
        }

        // Only the connection object is made here; it is opened on first use by the methods below.
        connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", szDataPath));
        deleted = false;
    }

    /// <summary>
    /// Constructor. will store data in the file scandata.dt of the current directory
    /// </summary>
    public ScanDataStore()
    {
        string szDataPath = Path.Combine(Environment.CurrentDirectory, "scandata.dt");
        if (szDataPath.StartsWith("\\\\"))
        {
            szDataPath = "\\\\" + szDataPath;
        }
        connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", szDataPath));
        deleted = false;
    }

    /// <summary>
    /// Returns the byte offset to resume reading from. It returns -1 when the file is gone, when
    /// the open or query fails, or when the row's last_pos is NULL, unless the creation check
    /// resets it. It returns 0 when there is no row or when the file is newer than the stored
    /// creation time, and otherwise the stored last_pos. HandHistoryScanner logs a warning when the
    /// result is negative.
    /// </summary>
    public long GetLastPosition(FileInfo fFileToCheck)
    {
        if (!File.Exists(fFileToCheck.FullName))
        {
            return -1;
        }

        SQLiteDataReader oReader = null;
        SQLiteCommand oQuery = new SQLiteCommand(connection);

        if (connection.State != ConnectionState.Open)
        {
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                return -1;
            }
        }

    
            oQuery.CommandText = "SELECT created, last_pos FROM file_list WHERE filename = :prmFileName";
            oQuery.Parameters.Add(new SQLiteParameter("prmFileName", fFileToCheck.FullName));

            try
            {
                oReader = oQuery.ExecuteReader();
            }
            catch (Exception)
            {
                connection.Close();
                return -1;
            }

            long lCreated = 0;
            // Starts at -1, so a row whose last_pos is NULL keeps -1 unless the creation check
            // below resets it.
            long lLastPos = -1;

            if (oReader != null)
            {
                if (oReader.HasRows)
                {
                    oReader.Read();

                    if (oReader["created"].GetType() != typeof(DBNull))
                    {
                        lCreated = (long)oReader["created"];
                    }

                    if (oReader["last_pos"].GetType() != typeof(DBNull))
                    {
                        lLastPos = (long)oReader["last_pos"];
                    }
                }
                else
                {
                    // No row means the file was never saved, so reading starts at the beginning.
                    lLastPos = 0;
                }

                oReader.Close();
            }

            DateTime dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
            // Whole seconds since 1970-01-01, truncated, taken from the local-time CreationTime.
            // SaveFileState stores created the same way, so the two values compare directly.
            long lCreatedTimestamp = (long)((fFileToCheck.CreationTime - dtUnixEpoch).TotalSeconds);

            // A file created after the stored time is treated as new and read from 0; for example,
            // stored created 1000 and current 1005 gives 0.
            if (lCreatedTimestamp > lCreated)
            {
                lLastPos = 0;
            }
            connection.Close();
            return lLastPos;
        
    }

    /// <summary>
    /// Checks if a file has been modified
    /// </summary>
    /// <param name="fFileToCheck"></param>
    /// <returns>returns False if file was not modified</returns>
    public bool IsFileUpdated(FileInfo fFileToCheck)
    {
        // A missing file is never reported as updated, while a failure to open or query reports
        // the file as updated.
        if (!File.Exists(fFileToCheck.FullName))
        {
            return false;
        }

        SQLiteDataReader oReader = null;
        SQLiteCommand oQuery = new SQLiteCommand(connection);

        if (connection.State != ConnectionState.Open)
        {
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                return true;
            }
        }

        oQuery.CommandText = "SELECT created, last_access, last_modify, last_pos FROM file_list WHERE filename = :prmFileName";
        oQuery.Parameters.Add(new SQLiteParameter("prmFileName", fFileToCheck.FullName));

        try
        {
            oReader = oQuery.ExecuteReader();
        }
        catch (Exception)
        {
            connection.Close();
            return true;
        }

        // Columns that are NULL stay 0, so any file created after 1970 compares as newer on that
        // column.
        long lLastAccess = 0;
        long lLastModify = 0;
        long lCreated = 0;
        long lLastPos = 0;

        bool blReturnValue = false;

        if (oReader != null)
        {
            if (oReader.HasRows)
            {
                oReader.Read();

                if (oReader["created"].GetType() != typeof(DBNull))
                {
                    lCreated = (long)oReader["created"];
                }

                if (oReader["last_access"].GetType() != typeof(DBNull))
                {
                    lLastAccess = (long)oReader["last_access"];
                }

                if (oReader["last_modify"].GetType() != typeof(DBNull))
                {
                    lLastModify = (long)oReader["last_modify"];
                }

                if (oReader["last_pos"].GetType() != typeof(DBNull))
                {
                    lLastPos = (long)oReader["last_pos"];
                }
            }
            else
            {
                // No row means the file was never saved, so it counts as updated.
                blReturnValue = true; 
            }
            oReader.Close();

        }

        DateTime dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
        long lCurrentLastAccess = (long)((fFileToCheck.LastAccessTime - dtUnixEpoch).TotalSeconds);

        dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
        long lCurrentModify = (long)((fFileToCheck.LastWriteTime - dtUnixEpoch).TotalSeconds);

        dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
        long lCurrentCreated = (long)((fFileToCheck.CreationTime - dtUnixEpoch).TotalSeconds);

        long lFileLength = fFileToCheck.Length;

        // A newer creation time, a newer access or write time, or growth past the saved position
        // marks the file updated. With last_pos 500 and a length of 800 the result is true even
        // when all the times match. A newer access time on its own is also enough.
        if (lCurrentCreated > lCreated)
        {
            blReturnValue = true;
        }
        else if (
            lCurrentLastAccess > lLastAccess ||
            lCurrentModify > lLastModify ||
            lFileLength > lLastPos
            )
        {
            blReturnValue = true;
        }
        connection.Close();
        return blReturnValue;
    }

    /// <summary>
    /// Records the file's current times and the given position. A SELECT on the filename picks
    /// UPDATE for an existing row or INSERT for a new one. A missing file, or a failed open or
    /// SELECT, saves nothing.
    /// </summary>
    public void SaveFileState(FileInfo fFileToSave, long lastPos)
    {
        if (File.Exists(fFileToSave.FullName))
        {
            SQLiteCommand oQuery = new SQLiteCommand(connection);
            if (connection.State != ConnectionState.Open)
            {
                try
                {
                    connection.Open();
                }
                catch (Exception)
                {
                    return;
                }
            }

            SQLiteDataReader oReader = null;
            string szQuery = null;

            oQuery.CommandText = "SELECT filename FROM file_list WHERE filename = :prmFileName";
            oQuery.Parameters.Add(new SQLiteParameter("prmFileName", fFileToSave.FullName));

            try
            {
                oReader = oQuery.ExecuteReader();
            }
            catch (Exception)
            {
                connection.Close();
                return;
            }

            if (oReader != null)
            {
                if (oReader.HasRows)
                {
                    szQuery = "UPDATE file_list SET created = :prmCreated, last_access = :prmLastAccess, " +
                        "last_modify = :prmLastModify, last_pos = :prmLastPos WHERE filename = :prmFileName";
                }
                else
                {
                    szQuery = "INSERT INTO file_list(filename, created, last_access, last_modify, last_pos) " +
                        "VALUES(:prmFileName,:prmCreated,:prmLastAccess,:prmLastModify,:prmLastPos)";
                }

                oReader.Close();
            }

            if (!string.IsNullOrEmpty(szQuery))
            {
                oQuery.CommandText = szQuery;

                // Times are stored as whole seconds since 1970-01-01 from the local-time
                // properties, which is the form GetLastPosition and IsFileUpdated compare against.
                DateTime dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
                long lCurrentLastAccess = (long)((fFileToSave.LastAccessTime - dtUnixEpoch).TotalSeconds);

                dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
                long lCurrentModify = (long)((fFileToSave.LastWriteTime - dtUnixEpoch).TotalSeconds);

                dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
                long lCurrentCreated = (long)((fFileToSave.CreationTime - dtUnixEpoch).TotalSeconds);

                oQuery.Parameters.Add(new SQLiteParameter("prmFileName", fFileToSave.FullName));
                oQuery.Parameters.Add(new SQLiteParameter("prmCreated", lCurrentCreated));
                oQuery.Parameters.Add(new SQLiteParameter("prmLastAccess", lCurrentLastAccess));
                oQuery.Parameters.Add(new SQLiteParameter("prmLastModify", lCurrentModify));
                oQuery.Parameters.Add(new SQLiteParameter("prmLastPos", lastPos));

                // An exception from the write leaves the method once the finally block has closed
                // the connection.
                try
                {
                    oQuery.ExecuteNonQuery();
                }
                finally
                {
                    connection.Close();
                }
            }
            // Closes the connection when no query was chosen; after a successful write it is
            // already closed.
            connection.Close();
        }
    }
}
