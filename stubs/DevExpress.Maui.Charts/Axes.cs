// Stand-in for DevExpress.Maui.Charts (the date-time and numeric axes, their labels, range and
// style): holds the values the page gives each axis, for a renderer this stand-in does not have.
namespace DevExpress.Maui.Charts;

/// <summary>
/// These enums hold only these members. The DevExpress enums have more: DateTimeMeasureUnit also
/// has units such as Minute, Month and Year, AxisLabelPosition has Inside, and AutoRangeMode has
/// VisibleValues.
/// </summary>
public enum DateTimeMeasureUnit { Hour, Day }
public enum AxisLabelPosition { Outside }
public enum AutoRangeMode { AllValues }

public class AxisStyle
{
    public bool InterlacedVisible { get; set; }
    public Color LineColor { get; set; }
    public double LineThickness { get; set; }
    public Color MajorGridlinesColor { get; set; }
    public double MajorGridlinesThickness { get; set; }
    public bool MajorGridlinesVisible { get; set; }
    public double MajorTickmarksLength { get; set; }
    public double MajorTickmarksThickness { get; set; }
    public bool MajorTickmarksVisible { get; set; }
    public bool MinorGridLinesVisible { get; set; }
    public Color MinorGridlinesColor { get; set; }
    public double MinorGridlinesThickness { get; set; }
    public double MinorTickmarksLength { get; set; }
    public double MinorTickmarksThickness { get; set; }
    public bool MinorTickmarksVisible { get; set; }
}

public class AxisLabel : ChartElement
{
    public static readonly BindableProperty TextFormatProperty =
        BindableProperty.Create(nameof(TextFormat), typeof(string), typeof(AxisLabel));

    public string TextFormat
    {
        get => (string)GetValue(TextFormatProperty);
        set => SetValue(TextFormatProperty, value);
    }

    public AxisLabelPosition Position { get; set; }
}

public class DateTimeAxisX : ChartElement
{
    AxisLabel label;

    public bool EmptyRangesVisible { get; set; }
    public DateTimeMeasureUnit GridAlignment { get; set; }
    public double GridOffset { get; set; }
    public DateTimeMeasureUnit MeasureUnit { get; set; }
    public AxisStyle Style { get; set; }
    public AxisLabel Label { get => label; set => label = Adopt(value); }
}

public class NumericRange
{
    public double Max { get; set; }
    public double Min { get; set; }
    public double SideMargin { get; set; }
    public double VisualMax { get; set; }
}

public class NumericAxisY : ChartElement
{
    AxisLabel label;

    public bool AlwaysShowZeroLevel { get; set; }
    public AutoRangeMode AutoRangeMode { get; set; }
    public AxisStyle Style { get; set; }
    public NumericRange Range { get; set; }
    public AxisLabel Label { get => label; set => label = Adopt(value); }
}
