// Moves a DXCarouselItemPanel of four pages forward and back as its user would, first without Loop
// (it stops at the ends), then with Loop (it wraps), printing each change and the three pages.
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

static class CarouselDemo {
	public static async Task Run() {
		var carousel = new DXCarouselItemPanel { ItemsCount = 4, ItemGetter = i => ($"Page {i + 1}", i + 1), ViewFactory = x => new Label(), ViewBinding = (view, item) => ((Label)view).Text = (string)item };
		carousel.CurrentItemChanged += (s, e) => Console.WriteLine($"  CurrentItemChanged: CurrentItemIndex={carousel.CurrentItemIndex}");
		Print("DXCarouselItemPanel 300x200, 4 items", carousel);
		foreach(var forward in new[] { true, true, true, true, false }) {
			await (forward ? carousel.Forward() : carousel.Backward());
			Print(forward ? "Forward" : "Backward", carousel);
		}
		carousel.Loop = true;
		foreach(var forward in new[] { true, true, false }) {
			await (forward ? carousel.Forward() : carousel.Backward());
			Print(forward ? "Loop, Forward" : "Loop, Backward", carousel);
		}
	}
	// Lays the carousel out as a host would and lists its pages from left to right.
	static void Print(string title, DXCarouselItemPanel carousel) {
		((IView)carousel).Measure(300, 200);
		((IView)carousel).Arrange(new Rect(0, 0, 300, 200));
		var pages = carousel.Children.OrderBy(x => x.Frame.X).Select(x => $"{((Label)((DXScrollView)x).Content).Text ?? "(none)"} at X={x.Frame.X}");
		Console.WriteLine($"{title}: CurrentItemIndex={carousel.CurrentItemIndex}, pages {string.Join(", ", pages)}");
	}
}
