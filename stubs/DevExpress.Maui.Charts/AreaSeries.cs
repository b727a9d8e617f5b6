// Stand-in for DevExpress.Maui.Charts (AreaSeries, its style and data adapter): holds the series'
// values and its data source, as the page binds them, for a renderer this stand-in does not have.
using System.Collections.ObjectModel;

namespace DevExpress.Maui.Charts;

public class AreaSeries : ChartElement
{
    public static readonly BindableProperty DisplayNameProperty =
        BindableProperty.Create(nameof(DisplayName), typeof(string), typeof(AreaSeries));

    SeriesDataAdapter data;

    public string DisplayName
    {
        get => (string)GetValue(DisplayNameProperty);
        set => SetValue(DisplayNameProperty, value);
    }

    public SeriesHintOptions HintOptions { get; set; }
    public bool MarkersVisible { get; set; }
    public AreaSeriesStyle Style { get; set; }
    public SeriesDataAdapter Data { get => data; set => data = Adopt(value); }
}

public class SeriesHintOptions
{
    public string PointTextPattern { get; set; }
}

public class AreaSeriesStyle
{
    public Color Fill { get; set; }
    public double MarkerSize { get; set; }
    public Color Stroke { get; set; }
    public double StrokeThickness { get; set; }
    public MarkerStyle MarkerStyle { get; set; }
}

public class MarkerStyle
{
    public Color Fill { get; set; }
}

[ContentProperty(nameof(ValueDataMembers))]
public class SeriesDataAdapter : ChartElement
{
    public static readonly BindableProperty DataSourceProperty =
        BindableProperty.Create(nameof(DataSource), typeof(object), typeof(SeriesDataAdapter));

    /// <summary>
    /// The items the series shows; ArgumentDataMember and each value member name their properties.
    /// </summary>
    public object DataSource
    {
        get => GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }

    public string ArgumentDataMember { get; set; }
    public ObservableCollection<ValueDataMember> ValueDataMembers { get; } = new();
}

public enum ValueDataMemberType { Value }

public class ValueDataMember
{
    public string Member { get; set; }
    public ValueDataMemberType Type { get; set; }
}
