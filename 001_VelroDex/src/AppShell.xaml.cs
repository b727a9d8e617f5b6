/*
 * Sets up the app's Shell: it loads the XAML, selects the starting item, and registers navigation
 * routes for the pages and popups. Each route name is taken from its class with nameof, so
 * navigating by a class's name reaches that type.
 */
using VelroDex.il8n;
using VelroDex.PopupViews;
using VelroDex.Views;

namespace VelroDex;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();

        // ExpCylindersPages is the shell item declared in the XAML, so this must run after
        // InitializeComponent has created it.
        CurrentItem = ExpCylindersPages;
        InitializeRouting();
    }

    private static void InitializeRouting()
    {
        // Routing registration is static and applies app-wide, so these routes exist as soon as
        // the first AppShell is constructed.
        Routing.RegisterRoute(nameof(CylindersOverview), typeof(CylindersOverview));
        Routing.RegisterRoute(nameof(CylinderUsageHistory), typeof(CylinderUsageHistory));
        Routing.RegisterRoute(nameof(DebugPage), typeof(DebugPage));
        Routing.RegisterRoute(nameof(ExpCylindersPage), typeof(ExpCylindersPage));
        Routing.RegisterRoute(nameof(MainTabPage), typeof(MainTabPage));
        Routing.RegisterRoute(nameof(RenameCylinder), typeof(RenameCylinder));
        Routing.RegisterRoute(nameof(SettingsGeneral), typeof(SettingsGeneral));
        Routing.RegisterRoute(nameof(SupportPage), typeof(SupportPage));
        //Registra las rutas pop-up<*The route for the popup views are neede for the page navigation to work*
        Routing.RegisterRoute(nameof(ConfigDetailsPopup), typeof(ConfigDetailsPopup));
        Routing.RegisterRoute(nameof(DetailsInfoPopup), typeof(DetailsInfoPopup));
        Routing.RegisterRoute(nameof(OverviewDetails), typeof(OverviewDetails));
    }
}
