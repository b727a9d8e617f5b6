using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

// The shared side of the Android platform layer, read the way DXViewBaseHandler hands it to PView.
public class PlatformLayerTests {
	class PlatformView : DXViewBase {
		protected override Size MeasureCore(Size s) => Size.Zero;
		protected override void ArrangeCore(Rect bounds) { }
		// UpdateGestureSubscription: a callback only for the gestures that have subscribers.
		public (Action<Point> tap, Action<Point> longTap, Action<Point> doubleTap, Action<Point> pressed, Action<Point> released, Action<Point, GestureStatus> pan, Action<SwipeDirection> swipe) Callbacks() =>
			(HasSubscribersTap ? RaiseTap : null, HasSubscribersLongTap ? RaiseLongTap : null, HasSubscribersDoubleTap ? RaiseDoubleTap : null,
			HasSubscribersTapPressed ? RaiseTapPressed : null, HasSubscribersTapReleased ? RaiseTapReleased : null,
			HasSubscribersPan ? RaisePan : null, HasSubscribersSwipe ? RaiseSwipe : null);
		// UpdateAppearance and PView's setters: NaN sides become 0, then negative ones 0.
		public (Thickness, CornerRadius) Border(Thickness thickness, CornerRadius radius) {
			CoreBorderThickness = thickness;
			CoreCornerRadius = radius;
			return (CoreBorderThickness.GetNotNaN().Max(0), CoreCornerRadius.GetNotNaN().Max(0));
		}
	}

	[Fact]
	public void PlatformGesturesReachTheViewEventsOnlyWhileSubscribed() {
		var view = new PlatformView();
		var seen = new List<string>();
		EventHandler<DXTapEventArgs> onTap = (s, e) => seen.Add($"tap {e.Point.X},{e.Point.Y} {s == view}");
		Assert.True(view.Callbacks().Equals(default));
		view.Tap += onTap;
		view.LongTap += (s, e) => seen.Add($"long {e.Point.X}");
		view.Pan += (s, e) => seen.Add($"pan {e.Point.X},{e.Point.Y} {e.StatusType}");
		view.Swipe += (s, e) => seen.Add($"swipe {e.Direction}");
		var callbacks = view.Callbacks();
		Assert.Null(callbacks.doubleTap);
		Assert.Null(callbacks.pressed);
		Assert.Null(callbacks.released);
		callbacks.tap(new Point(3, 4));
		callbacks.longTap(new Point(5, 0));
		callbacks.pan(Point.Zero, GestureStatus.Started);
		callbacks.pan(new Point(-40, 2), GestureStatus.Running);
		callbacks.swipe(SwipeDirection.Left);
		callbacks.pan(new Point(-60, 2), GestureStatus.Completed);
		Assert.Equal(new[] { "tap 3,4 True", "long 5", "pan 0,0 Started", "pan -40,2 Running", "swipe Left", "pan -60,2 Completed" }, seen);
		view.Tap -= onTap;
		Assert.Null(view.Callbacks().tap);
		Assert.NotNull(view.Callbacks().pan);
	}

	[Fact]
	public void BorderReachesThePlatformViewWithoutUnsetOrNegativeSides() {
		var (thickness, radius) = new PlatformView().Border(new Thickness(double.NaN, 2, -3, 4), new CornerRadius(5, double.NaN, -1, 6));
		Assert.Equal(new Thickness(0, 2, 0, 4), thickness);
		Assert.Equal(new CornerRadius(5, 0, 0, 6), radius);
	}

	[Fact]
	public async Task SafeKeyboardAreaViewKeepsItsContentAboveTheKeyboard() {
		var content = new Box(100, 50);
		var view = new SafeKeyboardAreaView { Content = content };
		void Layout() {
			((IView)view).Measure(300, 600);
			((IView)view).Arrange(new Rect(0, 0, 300, 600));
		}
		Layout();
		Assert.Same(view, content.Parent);
		Assert.Equal(new Rect(0, 0, 300, 600), content.Frame);
		// The handler passes true: without a platform's animation manager the move completes at once.
		await view.UpdateKeyboardInfoAsync(true, 250, 10, true);
		Layout();
		Assert.Equal(new Rect(10, 0, 280, 350), content.Frame);
		Assert.Equal(new Size(120, 300), view.DesiredSize);
		await view.UpdateKeyboardInfoAsync(false, 250, 0, false);
		Layout();
		Assert.Equal(new Rect(0, 0, 300, 600), content.Frame);
	}
}
