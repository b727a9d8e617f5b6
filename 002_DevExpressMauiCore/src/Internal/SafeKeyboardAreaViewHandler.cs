/*
 * Keeps a SafeKeyboardAreaView informed about keyboard visibility and height on Android. The
 * current state is reported each time a new virtual view is attached and again on every
 * KeyboardHeightChanged event from the platform view. UnInit ends that subscription on disconnect.
 * The platform view reports heights in pixels, and the handler converts them to device-independent
 * units before passing them on.
 */
namespace DevExpress.Maui.Core.Internal {
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Maui;
	using Microsoft.Maui.Handlers;
	using Microsoft.Maui.Platform;
	using Thickness = Microsoft.Maui.Thickness;
	using CornerRadius = Microsoft.Maui.CornerRadius;
	using P = DevExpress.Maui.Core.Android.Internal;
	using ViewGroup = global::Android.Views.ViewGroup;
	public class SafeKeyboardAreaViewHandler : DXViewBaseHandler {
		public new SafeKeyboardAreaView VirtualView => (SafeKeyboardAreaView)base.VirtualView;
		public bool IsLegacyAPI => ((P.DXSafeKeyboardAreaView)base.PlatformView).IsLegacyAPI;
		protected override ViewGroup CreatePlatformView() {
			return new P.DXSafeKeyboardAreaView(Context);
		}
		protected override void InitOnVirtualViewChanged([NotNull] ViewGroup pView, DXViewBaseCore ov, [NotNull] DXViewBaseCore nv) {
			// Base setup runs first, so layout callbacks and children are in place before keyboard
			// info is pushed.
			base.InitOnVirtualViewChanged(pView, ov, nv);
			var p = (P.DXSafeKeyboardAreaView)pView;
			// Pushes the current keyboard state right away, then subscribes for later changes once,
			// even when a second virtual view arrives before disconnect; UnInit removes the same handler.
			UpdateKeyboardHeight();
			p.KeyboardHeightChanged -= OnKeyboardHeightChanged;
			p.KeyboardHeightChanged += OnKeyboardHeightChanged;
		}
		protected override void UnInit([NotNull] ViewGroup pView) {
			base.UnInit(pView);
			((P.DXSafeKeyboardAreaView)pView).KeyboardHeightChanged -= OnKeyboardHeightChanged;
		}
		void OnKeyboardHeightChanged(object sender, System.EventArgs e) {
			UpdateKeyboardHeight();
		}
		void UpdateKeyboardHeight() {
			var safeArea = (P.DXSafeKeyboardAreaView)PlatformView;
			// Converts pixels to device-independent units, the units the virtual view lays out in.
			double keyboardHeight = Context.FromPixels((double)safeArea.KeyboardHeight);
			// No horizontal inset is reported here.
			double horizontalInset = 0;
			VirtualView.UpdateKeyboardInfoAsync(safeArea.IsKeyboardVisible, keyboardHeight, horizontalInset, true);
		}
		internal void ForceInvalidateMeasureToRoot() {
			((P.DXSafeKeyboardAreaView)PlatformView).ForceInvalidateMeasureToRoot();
		}
		internal double GetAvailableDisplayHeight() {
			var safeArea = (P.DXSafeKeyboardAreaView)PlatformView;
			// Uses the same pixel conversion as the keyboard height.
			return Context.FromPixels(safeArea.GetAvailableDisplayHeight());
		}
	}
}
