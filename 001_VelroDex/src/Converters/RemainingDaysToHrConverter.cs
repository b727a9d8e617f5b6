using System.Globalization;
using IntegraLibrary.Models;
using VelroDex.il8n;

namespace VelroDex.Converters;

/// <summary>
/// Shows a cylinder's remaining time: in working days, or in hours of arc time once less than one
/// working day is left.
/// </summary>
public class RemainingDaysToHrConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var workingTime = (WorkingTime)value;
        var translate = new TranslateExtension();
        return workingTime.RemainingDays >= 1
            ? string.Format(translate.TranslateString("RemainingDaysFormat"), workingTime.RemainingDays)
            : string.Format(translate.TranslateString("RemainingHoursFormat"), workingTime.RemainingHours);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
