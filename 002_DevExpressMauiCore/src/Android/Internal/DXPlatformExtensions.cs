using System;
using Android.Content;
using Android.Graphics.Drawables;
using Microsoft.Maui;
using Microsoft.Maui.Platform;
using static DevExpress.Maui.Core.Internal.DXBrushConnector;
using JavaObject = Java.Lang.Object;
using AColor = Android.Graphics.Color;
using MauiPaint = Microsoft.Maui.Graphics.Paint;
using MauiPaintExtensions = Microsoft.Maui.Graphics.PaintExtensions;

namespace DevExpress.Maui.Core.Internal {
    internal static class DXJavaObjectExtensions {
        /// <summary>
        /// A Java object whose peer has been released has no handle left; it must not be touched.
        /// </summary>
        internal static bool IsDisposed(this JavaObject obj) {
            return obj.Handle == IntPtr.Zero;
        }
    }
}

namespace DevExpress.Maui.Core.Android.Internal {
    internal static class DXPlatformExtensions {
        /// <summary>
        /// The corner radii in pixels, named by corner.
        /// </summary>
        internal static (float topLeft, float topRight, float bottomRight, float bottomLeft) ToPixelsCornerRadius(this Context context, CornerRadius cornerRadius) {
            return (context.ToPixels(cornerRadius.TopLeft), context.ToPixels(cornerRadius.TopRight), context.ToPixels(cornerRadius.BottomRight), context.ToPixels(cornerRadius.BottomLeft));
        }
        /// <summary>
        /// The sides in pixels, named by side.
        /// </summary>
        internal static (float left, float top, float right, float bottom) ToPixelsThickness(this Context context, Thickness thickness) {
            return (context.ToPixels(thickness.Left), context.ToPixels(thickness.Top), context.ToPixels(thickness.Right), context.ToPixels(thickness.Bottom));
        }
        /// <summary>
        /// The solid colour; no colour paints nothing.
        /// </summary>
        internal static AColor ToPlatformColor(this ColorOrBrush value) {
            return value.Color.ToAndroidColor();
        }
        /// <summary>
        /// The brush as a drawable (solid, linear or radial gradient); a brush that gives none paints
        /// nothing.
        /// </summary>
        internal static Drawable ToPlatformBrush(this ColorOrBrush value, Context context) {
            MauiPaint paint = value.Brush;
            return MauiPaintExtensions.ToDrawable(paint, context) ?? new ColorDrawable(AColor.Transparent);
        }
    }
}
