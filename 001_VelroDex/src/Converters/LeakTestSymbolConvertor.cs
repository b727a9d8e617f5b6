using System.Globalization;

namespace VelroDex.Converters;

/// <summary>
/// Turns a cylinder's LeakTestColor into the symbol DetailsInfoPopup explains: red a leak, green no
/// leak, any other colour no leak test run.
/// </summary>
public class LeakTestSymbolConvertor : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var key = Colors.Red.Equals(value) ? "LeakSymbol" : Colors.Green.Equals(value) ? "NoLeakSymbol" : "NoTestSymbol";
        return Application.Current.Resources[key];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
