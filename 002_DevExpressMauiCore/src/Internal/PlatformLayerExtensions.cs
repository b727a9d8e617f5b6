using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Value helpers that the platform views use before they draw a border or a corner.
	/// </summary>
	public static class PlatformLayerExtensions {
		/// <summary>
		/// An unset (NaN) side becomes 0.
		/// </summary>
		public static Thickness GetNotNaN(this Thickness t) => new Thickness(NotNaN(t.Left), NotNaN(t.Top), NotNaN(t.Right), NotNaN(t.Bottom));
		public static CornerRadius GetNotNaN(this CornerRadius r) => new CornerRadius(NotNaN(r.TopLeft), NotNaN(r.TopRight), NotNaN(r.BottomLeft), NotNaN(r.BottomRight));
		/// <summary>
		/// Each side is at least min.
		/// </summary>
		public static Thickness Max(this Thickness t, double min) => new Thickness(Math.Max(t.Left, min), Math.Max(t.Top, min), Math.Max(t.Right, min), Math.Max(t.Bottom, min));
		public static CornerRadius Max(this CornerRadius r, double min) => new CornerRadius(Math.Max(r.TopLeft, min), Math.Max(r.TopRight, min), Math.Max(r.BottomLeft, min), Math.Max(r.BottomRight, min));
		/// <summary>
		/// The font manager of the nearest MAUI context: the element's own handler, else a parent's,
		/// else the application's.
		/// </summary>
		public static IFontManager GetFontManager(this Element element) {
			for(var e = element; e != null; e = e.Parent)
				if(e.Handler?.MauiContext != null)
					return e.Handler.MauiContext.Services.GetRequiredService<IFontManager>();
			return Application.Current?.Handler?.MauiContext?.Services.GetRequiredService<IFontManager>();
		}
		static double NotNaN(double value) => double.IsNaN(value) ? 0 : value;
	}
}
