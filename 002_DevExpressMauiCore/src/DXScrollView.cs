using System;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// Shows its content over the whole viewport, scaled by the zoom factor. Content larger than the
	/// viewport scrolls, through ScrollTo or by a pan, and each change of position raises Scrolled.
	/// </summary>
	public class DXScrollView : DXViewBase, IDXScrollView {
		View content;
		double zoomFactor = 1;
		Size viewport;
		Point panStartPosition;
		public View Content {
			get { return content; }
			set {
				ReplaceVisualChild(content, value);
				content = value;
			}
		}
		public double ScrollX { get; private set; }
		public double ScrollY { get; private set; }
		double IDXScrollView.ViewportWidth => viewport.Width;
		double IDXScrollView.ViewportHeight => viewport.Height;
		Size ContentSize => new Size(viewport.Width * zoomFactor, viewport.Height * zoomFactor);
		public event EventHandler<ScrolledEventArgs> Scrolled;
		/// <summary>
		/// No platform view of this library recognizes a pinch, so nothing raises it yet.
		/// </summary>
		public event EventHandler<DXPinchEventArgs> Pinch;
		public DXScrollView() {
			Pan += OnPan;
		}
		/// <summary>
		/// A positive direction asks whether the content can move further towards its end, a negative
		/// one towards its start.
		/// </summary>
		public bool CanScrollHorizontally(double direction) => CanScroll(direction, ScrollX, ContentSize.Width - viewport.Width);
		public bool CanScrollVertically(double direction) => CanScroll(direction, ScrollY, ContentSize.Height - viewport.Height);
		/// <summary>
		/// The position is kept within the content; the content moves at once.
		/// </summary>
		public void ScrollTo(double x, double y) {
			x = Math.Max(0, Math.Min(x, ContentSize.Width - viewport.Width));
			y = Math.Max(0, Math.Min(y, ContentSize.Height - viewport.Height));
			if(x == ScrollX && y == ScrollY)
				return;
			ScrollX = x;
			ScrollY = y;
			ArrangeContent();
			Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
		}
		/// <summary>
		/// Takes effect on the next measure.
		/// </summary>
		void IDXScrollView.SetZoomFactor(double zoomFactor) {
			this.zoomFactor = zoomFactor;
		}
		protected override Size MeasureCore(Size s) {
			viewport = s;
			if(content != null)
				MeasureChild(content, ContentSize);
			return s;
		}
		protected override void ArrangeCore(Rect bounds) {
			viewport = bounds.Size;
			ArrangeContent();
		}
		void ArrangeContent() {
			if(content != null)
				ArrangeChild(content, new Rect(new Point(-ScrollX, -ScrollY), ContentSize));
		}
		static bool CanScroll(double direction, double position, double maxPosition) {
			return direction < 0 ? position > 0 : direction > 0 && position < maxPosition;
		}
		/// <summary>
		/// The pan's point is the distance moved since it started, so the content follows the finger.
		/// </summary>
		void OnPan(object sender, DXPanEventArgs e) {
			if(e.StatusType == GestureStatus.Started)
				panStartPosition = new Point(ScrollX, ScrollY);
			else if(e.StatusType == GestureStatus.Running)
				ScrollTo(panStartPosition.X - e.Point.X, panStartPosition.Y - e.Point.Y);
		}
	}
}
