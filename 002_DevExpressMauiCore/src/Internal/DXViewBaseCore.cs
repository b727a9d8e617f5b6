using System;
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// The virtual view that DXViewBaseHandler drives on a platform: its children, measure and
	/// arrange, the values that paint its background and border, and the gestures that a platform
	/// view reports back. A gesture is recognized natively only while its event has subscribers.
	/// </summary>
	public abstract class DXViewBaseCore : View {
		bool coreIsClippedToBounds = true;
		CornerRadius coreCornerRadius;
		Thickness coreBorderThickness;
		Color coreBorderColor;
		DXBrushConnector.ColorOrBrush coreBackground;
		EventHandler<DXTapEventArgs> tap, longTap, doubleTap, tapPressed, tapReleased;
		EventHandler<DXPanEventArgs> pan;
		EventHandler<DXSwipeEventArgs> swipe;
#if ANDROID
		static DXViewBaseCore() {
			DevExpressHandlers.TryAddHandler<DXViewBaseCore, DXViewBaseHandler>();
		}
#endif
		protected internal abstract ObservableCollection<VisualElement> VisualChildrenCore { get; }
		internal abstract Size MainMeasure(Size s);
		internal abstract void MainArrange(Rect r);
		/// <summary>
		/// Whether the platform view takes touches itself; fixed when the platform view is built.
		/// </summary>
		protected internal virtual bool UserInteractionEnabled => false;
		/// <summary>
		/// True by default, as on the platform view: a panel's content (a carousel's neighbouring
		/// pages) stays inside its bounds.
		/// </summary>
		protected internal bool CoreIsClippedToBounds { get => coreIsClippedToBounds; set => SetPropertyHelper.Set(ref coreIsClippedToBounds, value, UpdatePlatformAppearance); }
		protected internal CornerRadius CoreCornerRadius { get => coreCornerRadius; set => SetPropertyHelper.Set(ref coreCornerRadius, value, UpdatePlatformAppearance); }
		protected internal Thickness CoreBorderThickness { get => coreBorderThickness; set => SetPropertyHelper.Set(ref coreBorderThickness, value, UpdatePlatformAppearance); }
		protected internal Color CoreBorderColor { get => coreBorderColor; set => SetPropertyHelper.Set(ref coreBorderColor, value, UpdatePlatformAppearance); }
		protected internal DXBrushConnector.ColorOrBrush CoreBackground { get => coreBackground; set => SetPropertyHelper.Set(ref coreBackground, value, UpdatePlatformAppearance); }

		public event EventHandler<DXTapEventArgs> Tap { add { tap += value; UpdateGestureSubscription(); } remove { tap -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXTapEventArgs> LongTap { add { longTap += value; UpdateGestureSubscription(); } remove { longTap -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXTapEventArgs> DoubleTap { add { doubleTap += value; UpdateGestureSubscription(); } remove { doubleTap -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXTapEventArgs> TapPressed { add { tapPressed += value; UpdateGestureSubscription(); } remove { tapPressed -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXTapEventArgs> TapReleased { add { tapReleased += value; UpdateGestureSubscription(); } remove { tapReleased -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXPanEventArgs> Pan { add { pan += value; UpdateGestureSubscription(); } remove { pan -= value; UpdateGestureSubscription(); } }
		public event EventHandler<DXSwipeEventArgs> Swipe { add { swipe += value; UpdateGestureSubscription(); } remove { swipe -= value; UpdateGestureSubscription(); } }

		protected internal bool HasSubscribersTap => tap != null;
		protected internal bool HasSubscribersLongTap => longTap != null;
		protected internal bool HasSubscribersDoubleTap => doubleTap != null;
		protected internal bool HasSubscribersTapPressed => tapPressed != null;
		protected internal bool HasSubscribersTapReleased => tapReleased != null;
		protected internal bool HasSubscribersPan => pan != null;
		protected internal bool HasSubscribersSwipe => swipe != null;

		protected internal void RaiseTap(Point point) => tap?.Invoke(this, new DXTapEventArgs(point));
		protected internal void RaiseLongTap(Point point) => longTap?.Invoke(this, new DXTapEventArgs(point));
		protected internal void RaiseDoubleTap(Point point) => doubleTap?.Invoke(this, new DXTapEventArgs(point));
		protected internal void RaiseTapPressed(Point point) => tapPressed?.Invoke(this, new DXTapEventArgs(point));
		protected internal void RaiseTapReleased(Point point) => tapReleased?.Invoke(this, new DXTapEventArgs(point));
		protected internal void RaisePan(Point point, GestureStatus status) => pan?.Invoke(this, new DXPanEventArgs(point, status));
		protected internal void RaiseSwipe(SwipeDirection direction) => swipe?.Invoke(this, new DXSwipeEventArgs(direction));

		void UpdatePlatformAppearance() {
#if ANDROID
			(Handler as DXViewBaseHandler)?.UpdateAppearance();
#endif
		}
		void UpdateGestureSubscription() {
#if ANDROID
			(Handler as DXViewBaseHandler)?.UpdateGestureSubscription();
#endif
		}
	}
}
