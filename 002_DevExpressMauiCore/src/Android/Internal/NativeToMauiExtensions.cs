/*
 * Converts Android pixel coordinates into MAUI points in device-independent units using the
 * context's display density; for example, x=300 at density 3 becomes 100.
 */
using Android.Content;
using Android.Views;
using Microsoft.Maui.Platform;
using MauiPoint = Microsoft.Maui.Graphics.Point;
using MauiPlatformExtensions = Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Android.Internal {
    internal static class NativeToMauiExtensions {
        public static MauiPoint ToMaui(this Context context, int x, int y) {
            return new MauiPoint(context.FromPixels(x), context.FromPixels(y));
       }
        public static MauiPoint ToMaui(this Context context, float x, float y) {
            return new MauiPoint(context.FromPixels(x), context.FromPixels(y));
        }
        /// <summary>
        /// GetX and GetY are relative to the view that received the event, so the point is local to
        /// that view.
        /// </summary>
        public static MauiPoint ToMauiPosition(this Context context, MotionEvent e) {
           return context.ToMaui(e.GetX(), e.GetY());
        }
    }
}
