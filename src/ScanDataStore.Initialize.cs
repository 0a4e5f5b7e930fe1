using System;
using System.Data;
using System.Data.SQLite;

internal partial class ScanDataStore
{
    /// <summary>
    /// Opens the database and creates the file_list table when it is missing. The columns other than
    /// the file name are integers, so that they read back as Int64. Returns false when the database
    /// cannot be opened or the table cannot be made.
    /// </summary>
    public bool Initialize()
    {
        try
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = "CREATE TABLE IF NOT EXISTS file_list (filename TEXT PRIMARY KEY, created INTEGER, last_access INTEGER, last_modify INTEGER, last_pos INTEGER)";
                command.ExecuteNonQuery();
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            connection.Close();
        }
    }
}
