// Stand-in for the Android host program (MainActivity and MauiApplication): installs the
// dispatcher and device services, then creates the app and its window the way the platform does.
using System.Reflection;
using Android.App;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;

namespace Android.Host;

public static class AndroidHost
{
    public static Activity CurrentActivity { get; private set; }
    public static DeviceServices Device { get; } = new();

    public static void Install()
    {
        CurrentActivity ??= new Activity();
        DispatcherProvider.SetCurrent(new InlineDispatcher());
#pragma warning disable CS0612 // obsolete, yet markup's named font sizes still reach it
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new FontNamedSizes());
#pragma warning restore CS0612
        SetDefault(typeof(Launcher), typeof(ILauncher));
        SetDefault(typeof(Browser), typeof(IBrowser));
        SetDefault(typeof(Email), typeof(IEmail));
    }

    /// <summary>
    /// Creates the app from the built MauiApp and opens its window, as MauiApplication and the
    /// activity do on a phone.
    /// </summary>
    public static Window Start(MauiApp mauiApp)
    {
        var platformApplication = new PlatformApplication(mauiApp.Services);
        IPlatformApplication.Current = platformApplication;
        var context = new MauiContext(mauiApp.Services);
        var application = mauiApp.Services.GetRequiredService<IApplication>();
        platformApplication.Application = application;
        ((Element)application).Handler = new HostHandler(context);
        var window = (Window)application.CreateWindow(null);
        window.Handler = new HostHandler(context);
        return window;
    }

    // MAUI keeps these hooks non-public: a platform assembly supplies its implementation there.
    static void SetDefault(Type facade, Type service) =>
        facade.GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static, [service])
            .Invoke(null, [Device]);

    class PlatformApplication(IServiceProvider services) : IPlatformApplication
    {
        public IServiceProvider Services => services;
        public IApplication Application { get; set; }
    }
}
