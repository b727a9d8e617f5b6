using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	public static class RectExtensions {
		/// <summary>
		/// Swaps the axes: X with Y and width with height.
		/// </summary>
		public static Rect Inverse(this Rect r) => new Rect(r.Y, r.X, r.Height, r.Width);
	}
}
