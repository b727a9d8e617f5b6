// Stand-in for the Android host's named font sizes (the IFontNamedSizeService a platform registers):
// sizes in device-independent units for the names markup uses, such as FontSize="Medium".
using Microsoft.Maui.Controls.Internals;

namespace Android.Host;

#pragma warning disable CS0612 // NamedSize is obsolete, yet markup's named sizes still reach it.
public class FontNamedSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small or NamedSize.Caption => 12,
        NamedSize.Medium or NamedSize.Subtitle => 16,
        NamedSize.Large or NamedSize.Title => 20,
        NamedSize.Header => 24,
        _ => 14
    };
}
