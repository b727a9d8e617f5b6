using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// One view that a panel lays out for one of its items: the item's index, and the part of the
	/// view on screen with the size of the viewport it shows through.
	/// </summary>
	public class LayoutElement {
		readonly int uniqueElementId;
		Rect visibleArea;
		Size viewPort;
		public LayoutElement(View view, int index, int uniqueElementId) {
			View = view;
			Index = index;
			this.uniqueElementId = uniqueElementId;
		}
		public View View { get; }
		public int Index { get; private set; }
		/// <summary>
		/// Points the element at another item; the caller binds the view to it.
		/// </summary>
		public void Reset(int index) {
			Index = index;
		}
		/// <summary>
		/// A view that scrolls its content zooms it; other views ignore the factor.
		/// </summary>
		public void SetZoomFactor(double zoomFactor) {
			(View as IDXScrollView)?.SetZoomFactor(zoomFactor);
		}
		public Size Measure(Size availableSize) {
			return ((IView)View).Measure(availableSize.Width, availableSize.Height);
		}
		public void Arrange(Rect bounds, Rect visibleArea, Size viewPort) {
			((IView)View).Arrange(bounds);
			SetVisibleArea(visibleArea);
			SetViewPort(viewPort);
		}
		public void SetVisibleArea(Rect visibleArea) {
			this.visibleArea = visibleArea;
		}
		public void SetViewPort(Size viewPort) {
			this.viewPort = viewPort;
		}
	}
}
