/*
 * Starts the app by loading XAML, naming the database file, keeping the shared LocalDB instance in
 * a static property, then showing the shell.
 */
using VelroDex.SQLite;
using VelroDex.StandarDB;
using VelroDex.Views;
using DevExpress.Maui.Core.Internal;
namespace VelroDex;

public partial class App : Application
{
    public static LocalDB DB
    {
        get; private set;
    }
    public static bool IsDebugMode
    {
        get; set;
    }
    
    public App()
    {
        InitializeComponent();
        // Set before LocalDB.Instance is read on the next line.
        LiteConnection.Keys.DataBaseName = "EvriRia.db3";
        DB = LocalDB.Instance;
       
        MainPage = new AppShell();
    }
}
