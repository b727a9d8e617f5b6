// Stand-in for DevExpress.Maui.Charts (ChartView and what it holds): a chart is drawn by a
// renderer, which this stand-in does not have. It holds the values the page gives it and passes
// its binding context on to its series, axes, legend and hint, so their bindings resolve.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Maui.Charts;

[Flags]
[TypeConverter(typeof(SelectionKindConverter))]
public enum SelectionKind { Point = 1, Series = 2 }
public enum SelectionMode { Single }
public enum AxisNavigationMode { Scroll }

[ContentProperty(nameof(Series))]
public class ChartView : View
{
    readonly ChartParts parts = new();
    Hint hint;
    Legend legend;
    DateTimeAxisX axisX;
    NumericAxisY axisY;

    public ChartView()
    {
        Series.CollectionChanged += (_, e) => e.NewItems?.OfType<AreaSeries>().ToList().ForEach(s => Adopt(s));
    }

    public ObservableCollection<AreaSeries> Series { get; } = new();
    public SelectionKind SelectionKind { get; set; }
    public SelectionMode SelectionMode { get; set; }
    public AxisNavigationMode AxisXNavigationMode { get; set; }
    public AxisNavigationMode AxisYNavigationMode { get; set; }
    public Hint Hint { get => hint; set => hint = Adopt(value); }
    public Legend Legend { get => legend; set => legend = Adopt(value); }
    public DateTimeAxisX AxisX { get => axisX; set => axisX = Adopt(value); }
    public NumericAxisY AxisY { get => axisY; set => axisY = Adopt(value); }

    T Adopt<T>(T child) where T : BindableObject => parts.Hold(child);

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        SetInheritedBindingContext(parts, BindingContext);
    }

    /// <summary>
    /// The chart's own parts, which take the chart's binding context through it.
    /// </summary>
    sealed class ChartParts : ChartElement
    {
        public T Hold<T>(T child) where T : BindableObject => Adopt(child);
    }
}

/// <summary>
/// Reads the kinds as markup writes them, joined by '|', such as "Point|Series".
/// </summary>
public class SelectionKindConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
        ((string)value).Split('|').Aggregate((SelectionKind)0, (kinds, kind) => kinds | Enum.Parse<SelectionKind>(kind.Trim()));
}

/// <summary>
/// A part of a chart that takes its binding context from the part that holds it and hands it on to
/// the parts it holds.
/// </summary>
public abstract class ChartElement : BindableObject
{
    readonly List<BindableObject> children = new();

    protected T Adopt<T>(T child) where T : BindableObject
    {
        children.Add(child);
        SetInheritedBindingContext(child, BindingContext);
        return child;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        children.ForEach(c => SetInheritedBindingContext(c, BindingContext));
    }
}

public class Hint : ChartElement
{
}

public enum LegendHorizontalPosition { Center }
public enum LegendOrientation { LeftToRight }
public enum LegendVerticalPosition { BottomOutside }

public class Legend : ChartElement
{
    public LegendHorizontalPosition HorizontalPosition { get; set; }
    public LegendOrientation Orientation { get; set; }
    public LegendVerticalPosition VerticalPosition { get; set; }
}
