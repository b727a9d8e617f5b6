using Android.Content;
using Android.Views;

namespace DevExpress.Maui.Core.Internal.Gestures {
    /// <summary>
    /// The platform gesture detector for taps, long taps, double taps, scrolls and flings, plus
    /// the end of a touch, which the platform detector does not report for scrolls: that ends the
    /// listener's pan.
    /// </summary>
    public class DXGestureDetector {
        readonly GestureDetector detector;
        readonly DXPanAndSwipeGestureListener listener;

        /// <summary>
        /// The listener is a SimpleOnGestureListener, so the platform detector also reports double
        /// taps to it.
        /// </summary>
        public DXGestureDetector(Context context, DXPanAndSwipeGestureListener listener) {
            this.listener = listener;
            detector = new GestureDetector(context, listener);
        }

        public bool OnTouchEvent(MotionEvent e) {
            bool handled = detector.OnTouchEvent(e);
            if(e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.Cancel)
                handled |= listener.OnUp(e);
            return handled;
        }
    }
}
