using VelroDex.Interfaces;

namespace VelroDex.Services;

/// <summary>
/// Navigation over the Shell routes that AppShell registers. Shell hands the parameters to the
/// page's view model under the keys they are passed with.
/// </summary>
public class MauiNavigationService : INavigationService
{
    public Task NavigateToAsync(string route, IDictionary<string, object> routeParameters = null)
    {
        return routeParameters == null
            ? Shell.Current.GoToAsync(route)
            : Shell.Current.GoToAsync(route, routeParameters);
    }

    public Task PopAsync()
    {
        return Shell.Current.GoToAsync("..");
    }
}
