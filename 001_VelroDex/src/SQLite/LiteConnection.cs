using VelroDex.Interfaces;
using VelroDex.StandarDB;

namespace VelroDex.SQLite;

/// <summary>
/// Where the app's SQLite database lives: the file named by Keys.DataBaseName in the user's local
/// application-data folder.
/// </summary>
public static class LiteConnection
{
    public static class Keys
    {
        public static string DataBaseName { get; set; }
    }

    public static string DataBasePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Keys.DataBaseName);

    /// <summary>
    /// The IDataBase that MauiProgram registers: hands out the shared LocalDB.
    /// </summary>
    public class Connection : IDataBase
    {
        public LocalDB GetDataBase() => LocalDB.Instance;
    }
}
