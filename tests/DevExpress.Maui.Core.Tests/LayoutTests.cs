/*
 * Tests DXDockLayout and DXStackLayout by measuring and arranging them at fixed sizes around Box
 * children, whose measured size never changes. The dock test traces how each docked side takes its
 * strip and leaves the rest to the next child. The stack tests cover every item alignment, size
 * requests, FillUniform, and children filled from ItemsSource.
 */
using System.Collections.ObjectModel;
using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

// A view with a fixed measured size, as a platform handler would report it.
class Box : View {
	readonly Size size;
	public Box(double width, double height) { size = new Size(width, height); }
	/// <summary>
	/// This returns the same size whatever the constraints, so expected frames can be worked out by
	/// hand.
	/// </summary>
	protected override Size MeasureOverride(double widthConstraint, double heightConstraint) => size;
}

public class LayoutTests {
	static void Layout(View view, double width, double height) {
		((IView)view).Measure(width, height);
		((IView)view).Arrange(new Rect(0, 0, width, height));
	}
	static Box Docked(Dock dock, double width, double height) {
		var box = new Box(width, height);
		DXDockLayout.SetDock(box, dock);
		return box;
	}

	[Theory]
	[InlineData(true, 35, 14, 140, 86)]
	[InlineData(false, 35, 85, 140, 15)]
	public void DockLayoutDocksEachSideWithSpacingAndSkipsHiddenChildren(bool stretchLastItem, double x, double y, double width, double height) {
		var dock = new DXDockLayout { HorizontalSpacing = 5, VerticalSpacing = 4, StretchLastItem = stretchLastItem };
		foreach(var child in new View[] { new Box(60, 60) { IsVisible = false }, Docked(Dock.Left, 30, 20), Docked(Dock.Top, 40, 10), Docked(Dock.Right, 20, 50), Docked(Dock.Bottom, 50, 15), new Box(60, 60) { IsVisible = false } })
			dock.Children.Add(child);
		Layout(dock, 200, 100);
		// Hidden children take neither space nor spacing. The width is 110 = 30 + 5 + 20 + 5 + 50.
		// The height is 64 = 10 + 4 + 50, since the right child is the tallest below the top
		// strip.
		Assert.Equal(new Size(110, 64), dock.DesiredSize);
		Assert.Equal(new Rect(0, 0, 30, 100), dock.Children[1].Frame);
		Assert.Equal(new Rect(35, 0, 165, 10), dock.Children[2].Frame);
		Assert.Equal(new Rect(180, 14, 20, 86), dock.Children[3].Frame);
		// Left takes 30 and moves x to 35, top takes 10 and moves y to 14, and right takes the
		// last 20 of 200, which leaves x 35 to 175 for the bottom child. With StretchLastItem the
		// bottom child fills that 140x86 rest; without it, it sits at y 85 with its own height of
		// 15.
		Assert.Equal(new Rect(x, y, width, height), dock.Children[4].Frame);
	}

	[Theory]
	[InlineData(LayoutItemAlignment.Start, 0, 20, 30, 30)]
	[InlineData(LayoutItemAlignment.Center, 25, 20, 55, 30)]
	[InlineData(LayoutItemAlignment.Fill, 0, 45, 55, 55)]
	[InlineData(LayoutItemAlignment.FillUniform, 0, 50, 60, 50)]
	[InlineData(LayoutItemAlignment.SpaceAround, 12.5, 20, 67.5, 30)]
	[InlineData(LayoutItemAlignment.SpaceBetween, 0, 20, 80, 30)]
	[InlineData(LayoutItemAlignment.SpaceEvenly, 20, 20, 60, 30)]
	public void StackLayoutArrangesEachAlignmentInBothOrientations(LayoutItemAlignment alignment, double x1, double w1, double x2, double w2) {
		var horizontal = new DXStackLayout { Orientation = StackOrientation.Horizontal, ItemAlignment = alignment, ItemSpacing = 10, Children = { new Box(20, 10), new Box(30, 10) } };
		Layout(horizontal, 110, 40);
		// In 110 with spacing 10 the free space is 110 - 20 - 30 - 10 = 50. Center offsets both by
		// 25, and Fill adds 25 to each. FillUniform gives each (110 - 10) / 2 = 50. SpaceAround
		// puts 12.5 at each edge and 25 plus the spacing between. SpaceBetween puts all 60 between
		// the two. SpaceEvenly makes three gaps of 20 that absorb the spacing. The vertical stack
		// expects the same numbers on the other axis.
		Assert.Equal(new Rect(x1, 0, w1, 40), horizontal.Children[0].Frame);
		Assert.Equal(new Rect(x2, 0, w2, 40), horizontal.Children[1].Frame);
		var vertical = new DXStackLayout { ItemAlignment = alignment, ItemSpacing = 10, Children = { new Box(10, 20), new Box(10, 30) } };
		Layout(vertical, 40, 110);
		Assert.Equal(new Rect(0, x1, 40, w1), vertical.Children[0].Frame);
		Assert.Equal(new Rect(0, x2, 40, w2), vertical.Children[1].Frame);
	}

	[Fact]
	public void StackLayoutFillKeepsRequestedWidthsAndCapsAtMaximum() {
		var stack = new DXStackLayout { Orientation = StackOrientation.Horizontal, ItemAlignment = LayoutItemAlignment.Fill, Children = { new Box(20, 10) { WidthRequest = 20 }, new Box(10, 10) { MaximumWidthRequest = 20 }, new Box(10, 10) } };
		Layout(stack, 100, 10);
		Assert.Equal(new[] { 0d, 20, 40 }, stack.Children.Select(x => x.Frame.X));
		// WidthRequest holds the first child at 20, MaximumWidthRequest caps the second at 20, and
		// the third takes the rest: 100 - 20 - 20 = 60.
		Assert.Equal(new[] { 20d, 20, 60 }, stack.Children.Select(x => x.Frame.Width));
	}

	[Fact]
	public void StackLayoutFillUniformKeepsChildrenAtLeastAtDesiredWidth() {
		var stack = new DXStackLayout { Orientation = StackOrientation.Horizontal, ItemAlignment = LayoutItemAlignment.FillUniform, ItemSpacing = 10, Children = { new Box(20, 10), new Box(80, 10), new Box(10, 10) } };
		Layout(stack, 180, 10);
		Assert.Equal(new[] { 0d, 50, 140 }, stack.Children.Select(x => x.Frame.X));
		// An even share would be (180 - 20) / 3 ≈ 53.3, which is below the second child's 80. That
		// child keeps 80, and the other two split (180 - 20 - 80) / 2 = 40.
		Assert.Equal(new[] { 40d, 80, 40 }, stack.Children.Select(x => x.Frame.Width));
	}

	[Fact]
	public void ItemsSourceFillsChildrenBesideHandAddedOnesAndFollowsChanges() {
		var handAdded = new Box(10, 10);
		var items = new ObservableCollection<string> { "a", "b" };
		var stack = new DXStackLayout { Children = { handAdded }, ItemsSource = items, BindingContext = "context" };
		Assert.Equal("context", handAdded.BindingContext);
		// Hand-added children keep their place first and get the layout's BindingContext and
		// Parent.
		Assert.Same(stack, handAdded.Parent);
		items.Insert(1, "c");
		items.RemoveAt(0);
		Assert.Same(handAdded, stack.Children[0]);
		// Without an ItemTemplate each item shows as a Label with its text, and the children
		// follow inserts and removals in the collection.
		Assert.Equal(new[] { "c", "b" }, stack.Children.Skip(1).Select(x => ((Label)x).Text));
		stack.ItemTemplate = new DataTemplate(() => {
			var label = new Label();
			label.SetBinding(Label.TextProperty, new Binding(".", stringFormat: "<{0}>"));
			return label;
		});
		items.Add("d");
		// Setting ItemTemplate rebuilds the existing items through it, as well as building new
		// ones.
		Assert.Equal(new[] { "<c>", "<b>", "<d>" }, stack.Children.Skip(1).Select(x => ((Label)x).Text));
		stack.ItemsSource = null;
		// Clearing ItemsSource removes only the generated children.
		Assert.Equal(new[] { handAdded }, stack.Children);
	}
}
