using Xunit;
using Android.Host;
using VelroDex.Views;

namespace VelroDex.Tests;

/// <summary>
/// Starts the app once, as the example does: the host stand-in, MauiProgram.CreateMauiApp(), the
/// window and the Cylinders tab's page. The database goes to a fresh data folder.
/// </summary>
public class AppFixture : IDisposable
{
    public AppFixture()
    {
        DataFolder = Directory.CreateTempSubdirectory("velrodex-tests").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
        AndroidHost.Install();
        Window = AndroidHost.Start(MauiProgram.CreateMauiApp());
        Shell = (Shell)Window.Page;
        CylindersPage = (ExpCylindersPage)((IShellContentController)Shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
    }

    public string DataFolder { get; }
    public Window Window { get; }
    public Shell Shell { get; }
    public ExpCylindersPage CylindersPage { get; }

    public T Resolve<T>() => IPlatformApplication.Current.Services.GetRequiredService<T>();

    public void Dispose() => Directory.Delete(DataFolder, true);
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<AppFixture>
{
}
