using System.Globalization;

namespace VelroDex.Interfaces;

/// <summary>
/// The language the device is set to, as a .NET culture.
/// </summary>
public interface ILocalize
{
    CultureInfo GetCurrentCultureInfo();
}
