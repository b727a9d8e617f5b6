// Lays out a DXDockLayout and a DXStackLayout (each alignment, both orientations) as a host would:
// measures and arranges them, then prints each child's frame.
// Usage: dotnet run --project examples/DevExpress.Maui.Core.Example
using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

var dock = new DXDockLayout { HorizontalSpacing = 5, VerticalSpacing = 4 };
foreach(var (side, width, height) in new[] { (Dock.Left, 30, 20), (Dock.Top, 40, 10), (Dock.Right, 20, 50), (Dock.Bottom, 50, 15) }) {
	var box = new Box(side.ToString(), width, height);
	DXDockLayout.SetDock(box, side);
	dock.Children.Add(box);
}
Print("DXDockLayout 200x100, spacing 5/4, StretchLastItem", dock, 200, 100);
dock.StretchLastItem = false;
Print("DXDockLayout 200x100, spacing 5/4, StretchLastItem off", dock, 200, 100);

foreach(var orientation in new[] { StackOrientation.Horizontal, StackOrientation.Vertical })
	foreach(var alignment in Enum.GetValues<LayoutItemAlignment>()) {
		bool horizontal = orientation == StackOrientation.Horizontal;
		var stack = new DXStackLayout { Orientation = orientation, ItemAlignment = alignment, ItemSpacing = 10 };
		stack.Children.Add(horizontal ? new Box("A", 20, 10) : new Box("A", 10, 20));
		stack.Children.Add(horizontal ? new Box("B", 30, 10) : new Box("B", 10, 30));
		Print($"DXStackLayout {orientation} {alignment}, spacing 10", stack, horizontal ? 110 : 40, horizontal ? 40 : 110);
	}

ButtonDemo.Run();
await CarouselDemo.Run();

static void Print(string title, DXLayoutBase layout, double width, double height) {
	((IView)layout).Measure(width, height);
	((IView)layout).Arrange(new Rect(0, 0, width, height));
	Console.WriteLine($"{title}: desired {layout.DesiredSize.Width}x{layout.DesiredSize.Height}");
	foreach(Box child in layout.Children)
		Console.WriteLine($"  {child.Name,-6} X={child.Frame.X} Y={child.Frame.Y} W={child.Frame.Width} H={child.Frame.Height}");
}

// Without a platform, MAUI's own views measure to zero; this one reports a fixed size, as a
// platform view would report its content.
class Box : View {
	readonly Size size;
	public Box(string name, double width, double height) {
		Name = name;
		size = new Size(width, height);
	}
	public string Name { get; }
	protected override Size MeasureOverride(double widthConstraint, double heightConstraint) => size;
}
