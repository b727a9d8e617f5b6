using System;
using Android.Content;
using Android.Views;
using Microsoft.Maui;
using DevExpress.Maui.Core.Android.Internal;
using Point = Microsoft.Maui.Graphics.Point;

namespace DevExpress.Maui.Core.Internal.Gestures {
    /// <summary>
    /// Turns the platform detector's scroll and fling callbacks into the owner's pan and swipe. A
    /// pan starts with the first scroll and runs with the distance moved since the touch went down;
    /// DXGestureDetector ends it when the touch goes up or is cancelled. A fling faster than the
    /// system's minimum fling velocity is a swipe along its main axis.
    /// </summary>
    public class DXPanAndSwipeGestureListener : GestureDetector.SimpleOnGestureListener {
        readonly Context context;
        readonly IDXPanAndSwipeGestureOwner owner;
        readonly int minSwipeVelocity;
        float downX;
        float downY;
        bool isPanning;

        public DXPanAndSwipeGestureListener(Context context, IDXPanAndSwipeGestureOwner owner) {
            this.context = context;
            this.owner = owner;
            minSwipeVelocity = ViewConfiguration.Get(context).ScaledMinimumFlingVelocity;
        }

        /// <summary>
        /// Claims every touch stream, so the detector keeps reporting scrolls and flings. The start
        /// is kept in screen coordinates, so the distance stays right while the view itself moves.
        /// </summary>
        public override bool OnDown(MotionEvent e) {
            downX = e.RawX;
            downY = e.RawY;
            isPanning = false;
            return true;
        }
        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
            var pan = owner.MauiPan;
            if(pan == null)
                return false;
            if(!isPanning) {
                isPanning = true;
                pan(Point.Zero, GestureStatus.Started);
            }
            pan(GetDistance(e2), GestureStatus.Running);
            return true;
        }
        /// <summary>
        /// The platform detector reports a fling when the touch goes up, so a swipe comes before
        /// the pan of the same touch completes.
        /// </summary>
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) {
            var swipe = owner.MauiSwipe;
            if(swipe == null || Math.Max(Math.Abs(velocityX), Math.Abs(velocityY)) < minSwipeVelocity)
                return false;
            if(Math.Abs(velocityX) >= Math.Abs(velocityY))
                swipe(velocityX > 0 ? SwipeDirection.Right : SwipeDirection.Left);
            else
                swipe(velocityY > 0 ? SwipeDirection.Down : SwipeDirection.Up);
            return true;
        }
        /// <summary>
        /// Completes a running pan when the touch goes up, or cancels it when a parent takes the
        /// touch stream.
        /// </summary>
        public virtual bool OnUp(MotionEvent e) {
            if(!isPanning)
                return false;
            isPanning = false;
            var status = e.ActionMasked == MotionEventActions.Cancel ? GestureStatus.Canceled : GestureStatus.Completed;
            owner.MauiPan?.Invoke(GetDistance(e), status);
            return true;
        }

        Point GetDistance(MotionEvent e) {
            return context.ToMaui(e.RawX - downX, e.RawY - downY);
        }
    }
}
