using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	public static class DXColor {
		/// <summary>
		/// No colour set: MAUI's null, which leaves the platform's own colour in place.
		/// </summary>
		public static readonly Color Default = null;
		public static readonly Color Transparent = Colors.Transparent;
	}
}
