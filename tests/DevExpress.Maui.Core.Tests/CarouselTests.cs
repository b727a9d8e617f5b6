/*
 * Tests DXCarouselItemPanel, which keeps three DXScrollView pages (previous, current and next) one
 * page width apart and binds each to an item. Navigation goes through Forward, Backward, and pan
 * or swipe gestures on the current page. Zoom scales only the current page's content. Each change
 * shows up after a fresh Measure and Arrange.
 */
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

public class CarouselTests {
	// Items "item 0", "item 1", ...; each page is a Label bound to its item's text, laid out at 200x100.
	static DXCarouselItemPanel Carousel(bool loop = false, int count = 5) {
		var carousel = new DXCarouselItemPanel { Loop = loop, ItemsCount = count, ItemGetter = i => ($"item {i}", i + 1), ViewFactory = x => new Label(), ViewBinding = (view, item) => ((Label)view).Text = (string)item };
		Layout(carousel);
		return carousel;
	}
	static void Layout(View view) {
		((IView)view).Measure(200, 100);
		((IView)view).Arrange(new Rect(0, 0, 200, 100));
	}
	/// <summary>
	/// The current page is the one arranged at X 0, with its neighbours at -200 and 200.
	/// </summary>
	static DXScrollView CurrentPage(DXCarouselItemPanel carousel) => (DXScrollView)carousel.Children.Single(x => x.Frame.X == 0);
	static string[] PageTexts(DXCarouselItemPanel carousel) => carousel.Children.OrderBy(x => x.Frame.X).Select(x => ((Label)((DXScrollView)x).Content).Text).ToArray();
	// The gestures a platform handler reports to the page.
	static void Pan(DXScrollView page, double x, GestureStatus status) => page.RaisePan(new Point(x, 0), status);

	[Fact]
	public void BuildsThreePagesAroundTheCurrentItem() {
		var carousel = Carousel();
		carousel.CurrentItemIndex = 2;
		Layout(carousel);
		// Around index 2 of 5 the pages show items 1, 2 and 3, and each page's content fills the
		// 200x100 page.
		Assert.Equal(new[] { -200d, 0, 200 }, carousel.Children.Select(x => x.Frame.X).Order());
		Assert.Equal(new[] { "item 1", "item 2", "item 3" }, PageTexts(carousel));
		Assert.All(carousel.Children, x => Assert.Equal(new Size(200, 100), ((DXScrollView)x).Content.Frame.Size));
	}

	[Theory]
	[InlineData(false, 0, 2, null)]
	[InlineData(true, 2, 4, "item 0")]
	public async Task ForwardAndBackwardStopAtTheEndsWithoutLoopAndWrapWithIt(bool loop, int afterBackward, int changes, string nextText) {
		var carousel = Carousel(loop, 3);
		int changed = 0;
		carousel.CurrentItemChanged += (s, e) => changed++;
		await carousel.Backward();
		Assert.Equal(afterBackward, carousel.CurrentItemIndex);
		for(int i = 0; i < 3; i++)
			await carousel.Forward();
		Layout(carousel);
		Assert.Equal(2, carousel.CurrentItemIndex);
		Assert.Equal(changes, changed);
		Assert.Equal(new[] { "item 1", "item 2", nextText }, PageTexts(carousel));
	}

	[Fact]
	public void ZoomKeepsTheFocusPointInPlace() {
		var carousel = Carousel();
		carousel.Zoom(2, new Point(50, 20));
		Layout(carousel);
		// The content point under (50, 20) is at (100, 40) once doubled, and still shows at (50, 20).
		Assert.Equal(new Rect(-50, -20, 400, 200), CurrentPage(carousel).Content.Frame);
		// Only the current page is zoomed; the neighbours keep their content at 200x100.
		Assert.All(carousel.Children.Where(x => x.Frame.X != 0), x => Assert.Equal(new Rect(0, 0, 200, 100), ((DXScrollView)x).Content.Frame));
	}

	[Theory]
	[InlineData(-120, -120, 1)]
	[InlineData(-80, -80, 0)]
	[InlineData(120, 0, 0)]
	public void PanPastHalfTheWidthSwitchesThePageAndAShorterOneSpringsBack(double distance, double translation, int index) {
		var carousel = Carousel();
		var page = CurrentPage(carousel);
		Pan(page, 0, GestureStatus.Started);
		Pan(page, distance, GestureStatus.Running);
		Assert.All(carousel.Children, x => Assert.Equal(translation, x.TranslationX));
		Pan(page, distance, GestureStatus.Completed);
		Assert.Equal(index, carousel.CurrentItemIndex);
		Assert.All(carousel.Children, x => Assert.Equal(0, x.TranslationX));
	}

	[Fact]
	public void SwipeDuringAPanSwitchesThePageOnce() {
		var carousel = Carousel();
		var page = CurrentPage(carousel);
		Pan(page, 0, GestureStatus.Started);
		page.RaiseSwipe(SwipeDirection.Left);
		Pan(page, -10, GestureStatus.Completed);
		// The swipe switches the page once, and the pan completing after it does not switch again,
		// so the index is 1 and not 2.
		Assert.Equal(1, carousel.CurrentItemIndex);
	}

	[Fact]
	public void PanOverZoomedContentScrollsItBeforeThePage() {
		var carousel = Carousel();
		carousel.Zoom(2, Point.Zero);
		Layout(carousel);
		var page = CurrentPage(carousel);
		Pan(page, 0, GestureStatus.Started);
		Pan(page, -150, GestureStatus.Running);
		Pan(page, -150, GestureStatus.Completed);
		Assert.Equal(0, carousel.CurrentItemIndex);
		// At scale 2 from Point.Zero the content is 400x200 and can scroll 200 to the left. The
		// -150 pan therefore scrolls the content, the carousel stays at item 0, and the offset
		// survives the next layout.
		Assert.Equal(-150, page.Content.Frame.X);
		Layout(carousel);
		Assert.Equal(new Rect(-150, 0, 400, 200), page.Content.Frame);
	}
}
