/*
 * Connects a DXViewBaseCore to an Android ViewGroup implementing IPView, passing it measure and
 * arrange callbacks, appearance values, gesture callbacks and the virtual view's children. Setup
 * runs whenever a different virtual view is attached, and UnInit detaches all of it when the
 * handler disconnects. Native children follow the ascending ZIndex order of the virtual children,
 * both as they are added and when UpdateZOrder reorders them.
 */
namespace DevExpress.Maui.Core.Internal {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using Microsoft.Maui;
	using Microsoft.Maui.Controls;
	using P = DevExpress.Maui.Core.Android.Internal;
	using View = global::Android.Views.View;
	using ViewGroup = global::Android.Views.ViewGroup;
	using Microsoft.Maui.Platform;
	using Microsoft.Maui.Handlers;
	using Microsoft.Maui.Graphics;
	public class DXViewBaseHandler : DXViewHandlerBase<DXViewBaseCore> {
		#region InnerTypes
		/// <summary>
		/// Setters only: the handler pushes values and callbacks into the platform view and never
		/// reads them back.
		/// </summary>
		public interface IPView {
			bool IsClippedToBounds { set; }
			Thickness BorderThickness { set; }
			CornerRadius CornerRadius { set; }
			Color BorderColor { set; }
			DXBrushConnector.ColorOrBrush BackgroundBrush { set; }
			Func<double, double, Size> MauiMeasure { set; }
			Action<Rect> MauiArrange { set; }
			Action<Point> MauiTap { set; }
			Action<Point> MauiLongTap { set; }
			Action<Point> MauiDoubleTap { set; }
			Action<Point> MauiTapPressed { set; }
			Action<Point> MauiTapReleased { set; }
			Action<Point, GestureStatus> MauiPan { set; }
			Action<SwipeDirection> MauiSwipe { set; }
			void AddChild(View child, int index);
			void RemoveChild(View child);
			void RemoveChildAt(int index);
			int IndexOfChild(View child);
			void ClearChildren();
			/// <summary>
			/// Implementers must derive from ViewGroup, because this default member casts itself to
			/// one.
			/// </summary>
			public bool IsDisposed { get { return ((ViewGroup)this).IsDisposed(); } }
		}
		#endregion
		/// <summary>
		/// Replaces the base background entries with no-ops; the background reaches the platform
		/// view only as BackgroundBrush in UpdateAppearance.
		/// </summary>
		public static readonly IPropertyMapper<DXViewBaseCore, DXViewBaseHandler> PropertyMapper = new PropertyMapper<DXViewBaseCore, DXViewBaseHandler>(ViewMapper) {
			["BackgroundColor"] = (h, x) => { },
			["Background"] = (h, x) => { },
		};
		public IPView PView => (IPView)PlatformView;
		public DXViewBaseHandler()
			: base(PropertyMapper) { }
		public DXViewBaseHandler(IPropertyMapper mapper, CommandMapper commandMapper = null)
			: base(mapper, commandMapper) { }
		public void UpdateAppearance() {
			UpdateAppearance(PView, VirtualView);
		}
		public void UpdateGestureSubscription() {
			UpdateGestureSubscription(PView, VirtualView);
		}
		public void AddChild(Element child) {
			// Child operations are skipped once the platform view is disposed.
			if(PView.IsDisposed)
				return;
			// Position among the virtual children sorted by ZIndex: values 2, 0 and 1, with the
			// child at 1, give index 1.
			int index = VirtualView.VisualChildrenCore
				.OrderBy(x => x.ZIndex)
				.IndexOf(x => x == child);
			var view = ((IElement)child).ToPlatform(MauiContext);
			PView.AddChild(view, index);
		}
		public void RemoveChild(Element child) {
			if(PView.IsDisposed)
				return;
			var view = ((IElement)child).ToPlatform(MauiContext);
			PView.RemoveChild(view);
		}
		public void UpdateZOrder() {
			if(PView.IsDisposed)
				return;
			int i = 0;
			var children = VirtualView.VisualChildrenCore.OrderBy(x => x.ZIndex).ToList();
			// Moves each native view that is out of place to position i, so after step i the first
			// i+1 native children match the ZIndex order.
			for(i = 0; i < children.Count; i++) {
				var view = ((IElement)children[i]).ToPlatform(MauiContext);
				int index = PView.IndexOfChild(view);
				if(index != i) {
					PView.RemoveChildAt(index);
					PView.AddChild(view, i);
				}
			}
		}
		public void ClearChildren() {
			ClearChildren(PView);
		}
		protected override ViewGroup CreatePlatformView() {
			return new P.PView(Context, VirtualView.UserInteractionEnabled);
		}
		protected override void InitOnVirtualViewChanged([NotNull] ViewGroup pView, DXViewBaseCore ov, [NotNull] DXViewBaseCore nv) {
			// UserInteractionEnabled is passed to the platform view's constructor, so a change
			// rebuilds the platform view and skips the rest of this setup.
			if(ov != null && ov.UserInteractionEnabled != nv.UserInteractionEnabled) {
				RecreatePlatformView();
				return;
			}
			var p = (IPView)pView;
			// Native layout passes are forwarded to the new virtual view's own measure and
			// arrange.
			p.MauiMeasure = (double w, double h) => nv.MainMeasure(new Size(w, h));
			p.MauiArrange = (Rect r) => nv.MainArrange(r);
			UpdateAppearance(p, nv);
			UpdateGestureSubscription(p, nv);
			// Drops the old view's native children before the new view's children are added.
			if(ov != null)
				ClearChildren();
			nv.VisualChildrenCore.OrderBy(x => x.ZIndex).ForEach(AddChild);
		}
		protected override void UnInit([NotNull] ViewGroup pView) {
			var p = (IPView)pView;
			// Callbacks are cleared so the platform view stops calling into the virtual view after
			// disconnect.
			p.MauiMeasure = null;
			p.MauiArrange = null;
			p.MauiTap = null;
			p.MauiLongTap = null;
			p.MauiDoubleTap = null;
			p.MauiTapPressed = null;
			p.MauiTapReleased = null;
			p.MauiPan = null;
			p.MauiSwipe = null;
			ClearChildren(p);
		}
		void UpdateAppearance(IPView pView, DXViewBaseCore v) {
			if(pView.IsDisposed)
				return;
			pView.IsClippedToBounds = v.CoreIsClippedToBounds;
			pView.CornerRadius = v.CoreCornerRadius.GetNotNaN();
			pView.BorderThickness = v.CoreBorderThickness.GetNotNaN();
			pView.BorderColor = v.CoreBorderColor;
			pView.BackgroundBrush = v.CoreBackground;
		}
		void UpdateGestureSubscription(IPView pView, DXViewBaseCore v) {
			if(pView.IsDisposed)
				return;
			// Each callback is set only while the virtual view has subscribers for that gesture
			// and is null otherwise.
			pView.MauiTap = v.HasSubscribersTap ? v.RaiseTap : null;
			pView.MauiLongTap = v.HasSubscribersLongTap ? v.RaiseLongTap : null;
			pView.MauiDoubleTap = v.HasSubscribersDoubleTap ?v.RaiseDoubleTap : null;
			pView.MauiTapPressed = v.HasSubscribersTapPressed ? v.RaiseTapPressed : null;
			pView.MauiTapReleased = v.HasSubscribersTapReleased ? v.RaiseTapReleased : null;
			pView.MauiPan = v.HasSubscribersPan ? v.RaisePan : null;
			pView.MauiSwipe = v.HasSubscribersSwipe ? v.RaiseSwipe : null;
		}
		void ClearChildren(IPView pView) {
			if(pView.IsDisposed)
				return;
			pView.ClearChildren();
		}
	}
}
