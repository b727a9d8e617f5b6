namespace VelroDex.Interfaces;

/// <summary>
/// Moves between the app's pages by route name.
/// </summary>
public interface INavigationService
{
    Task NavigateToAsync(string route, IDictionary<string, object> routeParameters = null);
    Task PopAsync();
}
