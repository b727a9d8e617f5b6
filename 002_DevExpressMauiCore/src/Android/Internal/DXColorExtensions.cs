/*
 * Converts MAUI colors to Android colors, passing EmptyColor (white with zero alpha) to MAUI's
 * ToPlatform as the fallback color.
 */
using MauiPlatformExtensions = Microsoft.Maui.Platform;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Core.Android.Internal {
    internal static class DXColorExtensions {
		internal static readonly Color EmptyColor = new Color(1f, 1f, 1f, 0f);

		public static global::Android.Graphics.Color ToAndroidIconColorDX(this Color xfColor) {
			// The DX transparent color maps straight to Android's transparent constant instead of
			// going through ToPlatform.
			if(Equals(xfColor, DXColor.Transparent))
				return global::Android.Graphics.Color.Transparent;
			return MauiPlatformExtensions.ColorExtensions.ToPlatform(xfColor, EmptyColor);
		}
		public static global::Android.Graphics.Color ToAndroidColor(this Color color) {
			return MauiPlatformExtensions.ColorExtensions.ToPlatform(color, EmptyColor);
		}
	}
}
