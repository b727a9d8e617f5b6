using DevExpress.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

// The shared side of the Android platform layer, read the way DXViewBaseHandler hands it to PView.
public class PlatformLayerTests {
	// DXViewBaseHandler sets a platform callback only while HasSubscribers* is true, and the
	// callback is the view's Raise* method.
	[Fact]
	public void PlatformGesturesReachTheViewEventsOnlyWhileSubscribed() {
		var view = new DXStackLayout();
		var seen = new List<string>();
		EventHandler<DXTapEventArgs> onTap = (s, e) => seen.Add($"tap {e.Point.X},{e.Point.Y} {s == view}");
		Assert.False(view.HasSubscribersTap || view.HasSubscribersLongTap || view.HasSubscribersDoubleTap || view.HasSubscribersTapPressed || view.HasSubscribersTapReleased || view.HasSubscribersPan || view.HasSubscribersSwipe);
		view.Tap += onTap;
		view.Pan += (s, e) => seen.Add($"pan {e.Point.X},{e.Point.Y} {e.StatusType}");
		view.Swipe += (s, e) => seen.Add($"swipe {e.Direction}");
		Assert.True(view.HasSubscribersTap && view.HasSubscribersPan && view.HasSubscribersSwipe);
		Assert.False(view.HasSubscribersLongTap || view.HasSubscribersTapPressed);
		view.RaiseTap(new Point(3, 4));
		view.RaisePan(Point.Zero, GestureStatus.Started);
		view.RaisePan(new Point(-40, 2), GestureStatus.Running);
		view.RaiseSwipe(SwipeDirection.Left);
		view.RaisePan(new Point(-60, 2), GestureStatus.Completed);
		Assert.Equal(new[] { "tap 3,4 True", "pan 0,0 Started", "pan -40,2 Running", "swipe Left", "pan -60,2 Completed" }, seen);
		view.Tap -= onTap;
		Assert.False(view.HasSubscribersTap);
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
