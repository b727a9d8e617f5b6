/*
 * Shows a paged carousel that keeps only three live pages, for the previous, current and next
 * item, each wrapped in its own scroll container so the current page can be zoomed and scrolled.
 * Pan and swipe gestures from those containers drag all three pages together. Past a threshold
 * they call Forward or Backward, which animate the shift and then recycle the page that left the
 * window to the opposite end. Measure builds the pages on demand from ItemGetter and ViewFactory,
 * and arrange puts the middle page at the origin. Changing the source, factory, binding, count or
 * orientation discards every page so the next measure rebuilds them.
 */
namespace DevExpress.Maui.Core.Internal {
	using System;
	using System.Threading.Tasks;
	using Microsoft.Maui;
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Graphics;
	public class DXCarouselItemPanel : DXLayoutBase {
		/// <summary>
		/// Fraction of the panel's width (height when vertical) that a finished pan must travel to
		/// switch pages; for a 400-wide panel that is 200.
		/// </summary>
		const double SWITCH_THRESHOLD_FACTOR = 0.5;
		bool isVertical;
		bool loop;
		bool allowAnimation = true;
		int itemsCount;
		int currentItemIndex;
		/// <summary>
		/// True while the panel, rather than the current page's own scrolling, owns the ongoing
		/// pan; swipes and pan completion act only while it is set.
		/// </summary>
		bool isScrolled;
		/// <summary>
		/// Signed pan distance along the paging axis; negative means toward the next item.
		/// </summary>
		double scrollDistance;
		/// <summary>
		/// Translation last applied to all pages; the next animation starts from it.
		/// </summary>
		double currentTranslation;
		double zoomFactor = 1;
		/// <summary>
		/// Scroll origin of the current page's content, moved by Zoom and by content scrolling, and
		/// reset on every page change.
		/// </summary>
		Point offset;
		Func<int, (object Item, int UniqueElementId)> itemGetter;
		Func<(object Item, int UniqueElementId), View> viewFactory;
		Action<View, object> viewBinding;
		/// <summary>
		/// Live pages in order previous, current, next; GetCurrentElement treats index 1 as the
		/// current page.
		/// </summary>
		internal VisibleElementCollection CurrentElements { get; private set; } = new VisibleElementCollection(64);
		public bool IsVertical {
			get { return isVertical; }
			set {
				isVertical = value;
				ClearAndInvalidate();
			}
		}
		public bool Loop {
			get { return loop; }
			set {
				loop = value;
				// Rebinds the existing pages, because looping changes which items sit beside the
				// current one at either end.
				UpdateCurrentIndex();
			}
		}
		public bool AllowAnimation {
			get { return allowAnimation; }
			set {
				allowAnimation = value;
				StopAnimationTranslation();
			}
		}
		public int CurrentItemIndex {
			get { return currentItemIndex; }
			set {
				// Wraps when looping and clamps otherwise: with 5 items, 7 becomes 2 when looping
				// and 4 when not; negatives become 0, and with no items the result is 0.
				int val = Loop && ItemsCount > 0
					? Math.Max(0, value) % ItemsCount
					: Math.Max(0, Math.Min(value, ItemsCount - 1));
				if(currentItemIndex == val)
					return;
				currentItemIndex = val;
				UpdateCurrentIndex();
				OnCurrentItemChanged();
			}
		}
		public int ItemsCount {
			get { return itemsCount; }
			set {
				itemsCount = value;
				ClearAndInvalidate();
			}
		}
		public Func<int, (object Item, int UniqueElementId)> ItemGetter {
			get { return itemGetter; }
			set {
				itemGetter = value;
				ClearAndInvalidate();
			}
		}
		public Func<(object Item, int UniqueElementId), View> ViewFactory {
			get { return viewFactory; }
			set {
				viewFactory = value;
				ClearAndInvalidate();
			}
		}
		public Action<View, object> ViewBinding {
			get { return viewBinding; }
			set {
				viewBinding = value;
				ClearAndInvalidate();
			}
		}
		/// <summary>
		/// The middle page's scroll container, or null before the pages exist.
		/// </summary>
		internal DXScrollView CurrentContainer => GetCurrentElement()?.View as DXScrollView;
		public event EventHandler<EventArgs> CurrentItemChanged;
		public event EventHandler<DXPinchEventArgs> Pinch;
		public DXCarouselItemPanel() {
		}
		public async Task Forward() {
			if(!CanForward())
				return;
			// CanForward has already ruled out the -1 that GetNextIndex returns past the last item
			// without looping.
			int newCurrentItemIndex = GetNextIndex(CurrentItemIndex);
			// Slides every page one full page toward the start, bringing the next page to the
			// origin.
			await AnimateTranslation(IsVertical ? -Height : -Width);
			// Returns early when the index already equals the target, for example after a single
			// item loops onto itself, so the elements are not rotated; the page moves back in place.
			if(currentItemIndex == newCurrentItemIndex) {
				ChangeTranslation(0);
				return;
			}
			// Writes the field rather than the property, so the setter's rebind of every page is
			// skipped and only the recycled page gets new data below.
			currentItemIndex = newCurrentItemIndex;
			// The old previous page leaves the window: it is reset to the item after the new
			// current one, moved to the end and rebound, restoring the previous, current, next
			// order.
			var firstElement = CurrentElements.First;
			int nextIndex = GetNextIndex(newCurrentItemIndex);
			firstElement.Reset(nextIndex);
			CurrentElements.RemoveElement(true);
			CurrentElements.AddToEnd(firstElement);
			UpdateViewBindings(firstElement);
			// Resets translation to 0 and remeasures, so arrange places the new middle page at the
			// origin where the animation left it.
			OnCurrentItemChanged();
		}
		public async Task Backward() {
			if(!CanBackward())
				return;
			// CanBackward lets index 0 through only when looping, so the wrap to the last item
			// happens only then.
			int newCurrentItemIndex = CurrentItemIndex == 0 ? ItemsCount - 1 : CurrentItemIndex - 1;
			await AnimateTranslation(IsVertical ? Height : Width);
			if(currentItemIndex == newCurrentItemIndex) {
				ChangeTranslation(0);
				return;
			}
			currentItemIndex = newCurrentItemIndex;
			// Mirrors Forward: the old next page becomes the new previous page at the start of the
			// window.
			var lastElement = CurrentElements.Last;
			int previousIndex = GetPreviousIndex(newCurrentItemIndex);
			lastElement.Reset(previousIndex);
			CurrentElements.RemoveElement(false);
			CurrentElements.AddToStart(lastElement);
			UpdateViewBindings(lastElement);
			OnCurrentItemChanged();
		}
		public void Clear() {
			ChangeTranslation(0);
			// Count is captured first because each pass removes an element; every pass reads the
			// current last one.
			int count = CurrentElements.Count;
			for(int index = 0; index < count; index++) {
				var element = CurrentElements[CurrentElements.Count - 1];
				var view = (DXScrollView)element.View;
				// Binds each content view to null so it lets go of its item before its container
				// is dropped.
				UpdateViewBindings(view.Content, null);
				UnsubscribeEvents(view);
				CurrentElements.RemoveElement(false);
			}
			Children.Clear();
			// Goes through the setter, so a nonzero index raises CurrentItemChanged; the page
			// collection is already empty, so nothing is rebound.
			CurrentItemIndex = 0;
			zoomFactor = 1;
			offset = Point.Zero;
		}
		public void Zoom(double scale, Point focus) {
			if(CurrentElements.Count == 0)
				return;
			// The factor accumulates: two calls with scale 2 give 4.
			zoomFactor *= scale;
			var previousPoint = new Point(offset.X + focus.X, offset.Y + focus.Y);
			var currentPoint = new Point(previousPoint.X * scale, previousPoint.Y * scale);
			// Keeps the content point under the focus fixed: offset (0,0), focus (200,300) and
			// scale 2 give the point (200,300), the scaled point (400,600) and a new offset of
			// (200,300).
			offset = new Point(currentPoint.X - focus.X, currentPoint.Y - focus.Y);
			InvalidateMeasure(true);
		}
		public void Zoom(double scale) {
			Zoom(scale, new Point(Width / 2, Height / 2));
		}
		protected override Size MeasureCore(Size s) {
			// Without a source, factory or items there is nothing to show, so the panel takes no
			// space.
			if(ItemGetter == null || ItemsCount == 0 || ViewFactory == null)
				return Size.Zero;
			CreateCurrentItemsIfNeeded();
			// Infinite constraints fall back to the screen size, because each page fills the whole
			// panel.
			double width = double.IsInfinity(s.Width) ? DisplayHelper.CurrentScreenWidth : s.Width;
			double height = double.IsInfinity(s.Height) ? DisplayHelper.CurrentScreenHeight : s.Height;
			var availableSize = new Size(width, height);
			var current = GetCurrentElement();
			CurrentElements.Items.ForEach(x => {
				// Only the current page is zoomed; neighbours measure at scale 1, so they come in
				// unzoomed when swiped to.
				x.SetZoomFactor(ReferenceEquals(x, current) ? zoomFactor : 1);
				x.Measure(availableSize);
			});
			return new Size(width, height);
		}
		protected override void ArrangeCore(Rect bounds) {
			if(ItemGetter == null || ItemsCount == 0 || ViewFactory == null)
				return;
			if(IsVertical) {
				// Starts one page above the bounds so the middle page lands at y 0; with height
				// 600 the pages sit at -600, 0 and 600.
				double y = -bounds.Height;
				CurrentElements.Items.ForEach(element => {
					var r = new Rect(0, y, bounds.Width, bounds.Height);
					ArrangeElement(element, r);
					y += bounds.Height;
				});
			}
			else {
				// With width 400 the pages sit at -400, 0 and 400; translation shifts them from
				// there during drags and animations.
				double x = -bounds.Width;
				CurrentElements.Items.ForEach(element => {
					var r = new Rect(x, 0, bounds.Width, bounds.Height);
					ArrangeElement(element, r);
					x += bounds.Width;
				});
			}
		}
		void ArrangeElement(LayoutElement element, Rect containerBounds) {
			DXScrollView container = (DXScrollView)element.View;
			IDXScrollView scrollView = container;
			// Only the current page keeps its scroll offset; the others show their content from
			// the top-left corner.
			var visibleAreaOrigin = ReferenceEquals(element, GetCurrentElement()) ? offset : Point.Zero;
			element.Arrange(containerBounds, new Rect(visibleAreaOrigin.X, visibleAreaOrigin.Y, Width, Height), new Size(scrollView.ViewportWidth, scrollView.ViewportHeight));
			container.ScrollTo(visibleAreaOrigin.X, visibleAreaOrigin.Y);
		}
		void OnCurrentItemChanged() {
			// A newly shown page starts unzoomed and unscrolled.
			zoomFactor = 1;
			offset = Point.Zero;
			ChangeTranslation(0);
			// Raised here because Forward and Backward write the field without going through the
			// property.
			OnPropertyChanged(nameof(CurrentItemIndex));
			CurrentItemChanged?.Invoke(this, EventArgs.Empty);
			InvalidateMeasure(true);
		}
		void ClearAndInvalidate() {
			Clear();
			InvalidateMeasure(false);
		}
		bool CanForward() => CurrentItemIndex < ItemsCount - 1 || Loop;
		bool CanBackward() => CurrentItemIndex > 0 || Loop;
		/// <summary>
		/// Past the last item without looping this returns -1; GetItem maps it to a null item, so
		/// the edge page is bound to nothing.
		/// </summary>
		int GetNextIndex(int index) {
			if(index != ItemsCount - 1)
				return index + 1;
			if(!Loop)
				return -1;
			return 0;
		}
		int GetPreviousIndex(int index) {
			if(index != 0)
				return index - 1;
			if(!Loop)
				return -1;
			return ItemsCount - 1;
		}
		void UpdateCurrentIndex() {
			// Rebinds the existing pages in place from the item before the current one: with 5
			// items, looping and current 0, they get 4, 0 and 1.
			int index = GetPreviousIndex(CurrentItemIndex);
			CurrentElements.Items.ForEach(x => {
				x.Reset(index);
				UpdateViewBindings(x);
				index = GetNextIndex(index);
			});
			InvalidateMeasure(true);
		}
		void UpdateViewBindings(View view, object item) {
			ViewBinding?.Invoke(view, item);
		}
		void UpdateViewBindings(LayoutElement element) {
			var data = GetItem(element.Index);
			var container = (DXScrollView)element.View;
			UpdateViewBindings(container.Content, data.Item);
		}
		async Task AnimateTranslation(double newTranslation) {
			// Aborts any running page animation so two animations never drive the translation at
			// once.
			StopAnimationTranslation();
			if(AllowAnimation) {
				// Each frame moves every page by the same amount, interpolated from the last
				// translation to the target.
				await DXVisualStateConnector.Animate(this, nameof(DXCarouselItemPanel), x => {
					if(IsVertical)
						CurrentElements.Items.ForEach(element => element.View.TranslationY = DXVisualStateConnector.Interpolate(currentTranslation, newTranslation, x));
					else
						CurrentElements.Items.ForEach(element => element.View.TranslationX = DXVisualStateConnector.Interpolate(currentTranslation, newTranslation, x));
				}, 16, 250, null);
				// Recorded once the animation finishes, so the next drag or animation starts from
				// here.
				currentTranslation = newTranslation;
			}
			else
				ChangeTranslation(newTranslation);
		}
		void ChangeTranslation(double newTranslation) {
			CurrentElements.Items.ForEach(element => ResetTranslation(element, newTranslation));
			currentTranslation = newTranslation;
		}
		void ResetTranslation(LayoutElement element, double value) {
			if(IsVertical)
				element.View.TranslationY = value;
			else
				element.View.TranslationX = value;
		}
		void StopAnimationTranslation() {
			this.AbortAnimation(nameof(DXCarouselItemPanel));
		}
		void CreateCurrentItemsIfNeeded() {
			if(CurrentElements.Count != 0)
				return;
			// Builds pages for the previous, current and next items; at a non-looping end one
			// index is -1 and its page gets a null item.
			int index = GetPreviousIndex(CurrentItemIndex);
			for(int i = 0; i < 3; i++) {
				var data = GetItem(index);
				var view = ViewFactory(data);
				DXScrollView container = new DXCarouselItemViewContainer() {
					Content = view
				};
				var result = new LayoutElement(container, index, data.UniqueElementId);
				CurrentElements.AddToEnd(result);
				UpdateViewBindings(view, data.Item);
				Children.Add(result.View);
				index = GetNextIndex(index);
				// Gestures from every page route to this panel's handlers; Clear removes these
				// subscriptions.
				SubscribeEvents(container);
			}
		}
		(object Item, int UniqueElementId) GetItem(int index) {
			// Negative indices, used for the missing neighbour at a non-looping end, give a null
			// item with id 0 without calling ItemGetter.
			return index >= 0 && ItemGetter != null ? ItemGetter(index) : (null, 0);
		}
		LayoutElement GetCurrentElement() {
			if(CurrentElements.Count == 0)
				return null;
			return CurrentElements[1];
		}
		/// <summary>
		/// True when the current page cannot scroll its own content further in the drag direction,
		/// or there is no page, so the panel should move pages instead.
		/// </summary>
		bool CanPanHandling(double distance) {
			if(IsVertical)
				return CurrentContainer?.CanScrollVertically(-distance) != true;
			else
				return CurrentContainer?.CanScrollHorizontally(-distance) != true;
		}
		void SubscribeEvents(DXScrollView container) {
			container.Pan += OnPan;
			container.Swipe += OnSwipe;
			container.Pinch += OnPinch;
			container.Scrolled += OnContentScrolled;
		}
		void UnsubscribeEvents(DXScrollView container) {
			container.Pan -= OnPan;
			container.Swipe -= OnSwipe;
			container.Pinch -= OnPinch;
			container.Scrolled -= OnContentScrolled;
		}
		void OnContentScrolled(object sender, ScrolledEventArgs e) {
			// Tracks the current page's scroll so later arranges keep it at the same origin.
			offset = new Point(e.ScrollX, e.ScrollY);
			var result = GetCurrentElement();
			result.SetVisibleArea(new Rect(offset, base.Bounds.Size));
			result.SetViewPort(base.Bounds.Size);
		}
		void OnPinch(object sender, DXPinchEventArgs e) {
			Pinch?.Invoke(this, e);
		}
		async void OnPan(object sender, DXPanEventArgs e) {
			// A new pan belongs to the panel until the page shows it can scroll its own content.
			if(e.StatusType == GestureStatus.Started) {
				isScrolled = true;
				scrollDistance = 0;
				return;
			}
			else if(e.StatusType == GestureStatus.Running) {
				// The point is used directly as the translation, so it is taken as the offset from
				// where the pan began.
				scrollDistance = IsVertical ? e.Point.Y : e.Point.X;
				// Once the page's own content can scroll in the drag direction, the rest of this
				// pan is left to the content.
				if(isScrolled && CanPanHandling(scrollDistance)) {
					// At a non-looping end a drag toward the missing page is dropped for the rest
					// of the gesture.
					if((scrollDistance < 0 && !CanForward()) || (scrollDistance > 0 && !CanBackward())) {
						isScrolled = false;
						return;
					}
					ChangeTranslation(scrollDistance);
					return;
				}
				else
					isScrolled = false;
			}
			// Statuses other than Started and Running settle a drag the panel still owns.
			if(isScrolled && CanPanHandling(scrollDistance)) {
				isScrolled = false;
				// With width 400 the threshold is 200: a pan of -250 goes forward, +250 goes back,
				// and -120 springs back to 0.
				double switchThreshold = (IsVertical ? Bounds.Height : Bounds.Width) * SWITCH_THRESHOLD_FACTOR;
				if(scrollDistance < -switchThreshold)
					await Forward();
				else if(scrollDistance > switchThreshold)
					await Backward();
				else
					await AnimateTranslation(0);
			}
		}
		async void OnSwipe(object sender, DXSwipeEventArgs e) {
			// Acts only during a pan the panel owns, and clears the flag so the pan's own
			// completion does not switch pages again.
			if(isScrolled) {
				isScrolled = false;
				if(IsVertical)
					switch(e.Direction) {
						case SwipeDirection.Up:
							if(CanPanHandling(scrollDistance))
								await Forward();
							break;
						case SwipeDirection.Down:
							if(CanPanHandling(scrollDistance))
								await Backward();
							break;
					}
				else
					switch(e.Direction) {
						case SwipeDirection.Left:
							if(CanPanHandling(scrollDistance))
								await Forward();
							break;
						case SwipeDirection.Right:
							if(CanPanHandling(scrollDistance))
								await Backward();
							break;
					}
				// Snaps back when no page change happened, for example a swipe across the paging
				// axis.
				await AnimateTranslation(0);
			}
		}
	}
}
