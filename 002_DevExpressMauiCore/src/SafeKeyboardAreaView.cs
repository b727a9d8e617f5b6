using System;
using System.Threading.Tasks;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// Keeps its Content above the soft keyboard: while the keyboard is shown the content is laid
	/// out in the area above it, inset from both sides by the horizontal inset. The platform
	/// handler reports the keyboard through UpdateKeyboardInfoAsync.
	/// </summary>
	public class SafeKeyboardAreaView : DXViewBase {
		const string KeyboardAnimationName = "SafeKeyboardAreaViewKeyboard";
		public static readonly BindableProperty ContentProperty;
		static readonly BPRegistrar<SafeKeyboardAreaView> registrar = new BPRegistrar<SafeKeyboardAreaView>();
		static SafeKeyboardAreaView() {
			ContentProperty = registrar.Create<View>(nameof(Content), null, (x, ov, nv) => x.ReplaceVisualChild(ov, nv));
#if ANDROID
			DevExpressHandlers.TryAddHandler<SafeKeyboardAreaView, SafeKeyboardAreaViewHandler>();
#endif
		}
		Thickness keyboardInset;
		public View Content {
			get { return (View)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}
		/// <summary>
		/// Moves the content's bottom edge to the top of the keyboard while it is visible, and back
		/// to the bottom when it is hidden; keyboardHeight and horizontalInset are device-independent
		/// units. Animated, the move runs as a MAUI animation that the task follows; without an
		/// animation manager it completes at once.
		/// </summary>
		public Task UpdateKeyboardInfoAsync(bool isKeyboardVisible, double keyboardHeight, double horizontalInset, bool animated) {
			var from = keyboardInset;
			var to = new Thickness(horizontalInset, 0, horizontalInset, isKeyboardVisible ? Math.Max(0, keyboardHeight) : 0);
			this.AbortAnimation(KeyboardAnimationName);
			if(!animated) {
				SetKeyboardInset(to);
				return Task.CompletedTask;
			}
			return DXVisualStateConnector.Animate(this, KeyboardAnimationName, x => SetKeyboardInset(new Thickness(
				DXVisualStateConnector.Interpolate(from.Left, to.Left, x),
				0,
				DXVisualStateConnector.Interpolate(from.Right, to.Right, x),
				DXVisualStateConnector.Interpolate(from.Bottom, to.Bottom, x))), 16, 250, Easing.CubicOut);
		}
		protected override Size MeasureCore(Size s) {
			var inset = keyboardInset;
			var content = Content == null ? Size.Zero : MeasureChild(Content, Deflate(new Rect(Point.Zero, s), inset).Size);
			return new Size(content.Width + inset.HorizontalThickness, content.Height + inset.VerticalThickness);
		}
		protected override void ArrangeCore(Rect bounds) {
			if(Content != null)
				ArrangeChild(Content, Deflate(bounds, keyboardInset));
		}
		/// <summary>
		/// On Android the platform views up to the root measure again too, since the keyboard does
		/// not change this view's own size.
		/// </summary>
		void SetKeyboardInset(Thickness inset) {
			if(keyboardInset == inset)
				return;
			keyboardInset = inset;
			InvalidateMeasure();
#if ANDROID
			(Handler as SafeKeyboardAreaViewHandler)?.ForceInvalidateMeasureToRoot();
#endif
		}
		static Rect Deflate(Rect r, Thickness t) {
			return new Rect(r.X + t.Left, r.Y + t.Top, Math.Max(0, r.Width - t.HorizontalThickness), Math.Max(0, r.Height - t.VerticalThickness));
		}
	}
}
