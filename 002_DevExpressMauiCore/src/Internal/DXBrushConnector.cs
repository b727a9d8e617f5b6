using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
	public static class DXBrushConnector {
		/// <summary>
		/// A background that is either a plain colour or a brush; a brush, when set, wins.
		/// </summary>
		public readonly record struct ColorOrBrush(Color Color, Brush Brush) {
			public static ColorOrBrush Empty => default;
			public bool IsBrush => Brush != null;
		}
	}
}
