using System.Globalization;
using VelroDex.Interfaces;

namespace VelroDex.Droid;

/// <summary>
/// The device's language: the UI culture the platform gives the app's process.
/// </summary>
public class Localize : ILocalize
{
    public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;
}
