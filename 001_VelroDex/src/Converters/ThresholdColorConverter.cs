using System.Globalization;

namespace VelroDex.Converters;

/// <summary>
/// Colours a fill percentage: below the warning level of 15% (the low-empty bound that
/// OverviewDetails gives) red, otherwise green, from the app's palette.
/// </summary>
public class ThresholdColorConverter : IValueConverter
{
    internal const int WarningLevel = 15;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Application.Current.Resources[(int)value < WarningLevel ? "Red" : "Green"];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
