using System;
using Android.Content;
using Android.Views;
using ARect = Android.Graphics.Rect;
using AView = Android.Views.View;
using AWindowInsets = Android.Views.WindowInsets;

namespace DevExpress.Maui.Core.Android.Internal {
    /// <summary>
    /// A PView that follows the soft keyboard. From Android 11 (API 30) the window insets say
    /// whether the keyboard is shown and how tall it is; before that (the legacy API) the keyboard
    /// is what the window's visible frame loses at its bottom. Heights are in pixels.
    /// </summary>
    public class DXSafeKeyboardAreaView : PView {
        /// <summary>
        /// Below this share of the window height, a loss of the visible frame is taken for system
        /// bars, not for the keyboard (legacy API only).
        /// </summary>
        const double LegacyKeyboardMinShare = 0.15;

        public DXSafeKeyboardAreaView(Context context) : base(context, false) {
        }

        public bool IsLegacyAPI => !OperatingSystem.IsAndroidVersionAtLeast(30);
        /// <summary>
        /// 0 while the keyboard is hidden.
        /// </summary>
        public int KeyboardHeight { get; private set; }
        public bool IsKeyboardVisible { get; private set; }
        /// <summary>
        /// Raised when the keyboard is shown, hidden or changes its height.
        /// </summary>
        public event EventHandler KeyboardHeightChanged;

        protected override void OnAttachedToWindow() {
            base.OnAttachedToWindow();
            ViewTreeObserver.GlobalLayout += OnGlobalLayout;
            UpdateKeyboardInfo();
        }
        protected override void OnDetachedFromWindow() {
            if(ViewTreeObserver.IsAlive)
                ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
            base.OnDetachedFromWindow();
        }
        /// <summary>
        /// New insets arrive when the keyboard moves even where the window is panned rather than
        /// resized, and so no layout pass follows.
        /// </summary>
        public override AWindowInsets OnApplyWindowInsets(AWindowInsets insets) {
            var result = base.OnApplyWindowInsets(insets);
            UpdateKeyboardInfo();
            return result;
        }

        /// <summary>
        /// Marks this view and each parent up to the root for a new measure, so they measure again
        /// even with unchanged constraints, then asks for a layout pass.
        /// </summary>
        public void ForceInvalidateMeasureToRoot() {
            for(AView view = this; view != null; view = view.Parent as AView)
                view.ForceLayout();
            RequestLayout();
        }
        /// <summary>
        /// The height of the window's visible frame: the display less the system bars and the
        /// keyboard.
        /// </summary>
        public int GetAvailableDisplayHeight() {
            var frame = new ARect();
            GetWindowVisibleDisplayFrame(frame);
            return frame.Height();
        }

        void OnGlobalLayout(object sender, EventArgs e) {
            UpdateKeyboardInfo();
        }
        void UpdateKeyboardInfo() {
            bool isVisible;
            int height;
            if(OperatingSystem.IsAndroidVersionAtLeast(30)) {
                var insets = RootWindowInsets;
                if(insets == null)
                    return;
                isVisible = insets.IsVisible(AWindowInsets.Type.Ime());
                // The keyboard's inset reaches the bottom edge of the screen and so includes the
                // navigation bar under it.
                height = insets.GetInsets(AWindowInsets.Type.Ime()).Bottom - insets.GetInsets(AWindowInsets.Type.NavigationBars()).Bottom;
            } else {
                var root = RootView;
                if(root == null)
                    return;
                var frame = new ARect();
                GetWindowVisibleDisplayFrame(frame);
                height = root.Height - frame.Bottom;
                isVisible = height > root.Height * LegacyKeyboardMinShare;
            }
            height = isVisible ? Math.Max(0, height) : 0;
            if(isVisible == IsKeyboardVisible && height == KeyboardHeight)
                return;
            IsKeyboardVisible = isVisible;
            KeyboardHeight = height;
            KeyboardHeightChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
