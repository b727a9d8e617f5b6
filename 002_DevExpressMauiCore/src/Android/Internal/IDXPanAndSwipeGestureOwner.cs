using System;
using Microsoft.Maui;
using Point = Microsoft.Maui.Graphics.Point;

namespace DevExpress.Maui.Core.Internal.Gestures {
    /// <summary>
    /// The view whose pan and swipe callbacks DXPanAndSwipeGestureListener calls. The callbacks are
    /// read on every gesture, so a callback cleared later is not called any more.
    /// </summary>
    public interface IDXPanAndSwipeGestureOwner {
        Action<Point, GestureStatus> MauiPan { get; }
        Action<SwipeDirection> MauiSwipe { get; }
    }
}
