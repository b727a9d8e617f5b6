/*
 * Base Android handler that turns a change of virtual view into an InitOnVirtualViewChanged call
 * and a disconnect into UnInit, and can rebuild its platform view in place.
 */
namespace DevExpress.Maui.Core.Internal {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Maui;
	using Microsoft.Maui.Handlers;
	using Platform = global::Android.Views.ViewGroup;
	using global::Android.Views;
	public abstract class DXViewHandlerBase<TVirtualView> : ViewHandler<TVirtualView, Platform> where TVirtualView : class, IView {
		protected abstract void InitOnVirtualViewChanged([NotNull] Platform pView, TVirtualView ov, [NotNull] TVirtualView nv);
		protected abstract void UnInit([NotNull] Platform pView);
		protected DXViewHandlerBase(IPropertyMapper mapper, CommandMapper commandMapper = null)
			: base(mapper, commandMapper) { }
		public sealed override void SetVirtualView(IView view) {
			// Read before the base call replaces it, so the old and new views can be compared; it
			// is null on the first attach.
			var ov = ((IElementHandler)this).VirtualView;
			base.SetVirtualView(view);
			var nv = VirtualView;
			if(!ReferenceEquals(ov, nv))
				InitOnVirtualViewChanged(PlatformView, (TVirtualView)ov, nv);
		}
		protected sealed override void ConnectHandler(Platform platformView) {
			base.ConnectHandler(platformView);
		}
		protected sealed override void DisconnectHandler(Platform platformView) {
			// Runs before the base disconnect, so callbacks and children are released while the
			// platform view is still attached.
			UnInit(platformView);
			base.DisconnectHandler(platformView);
		}
		protected void RecreatePlatformView() {
			var view = VirtualView;
			var oldView = PlatformView;
			var parent = oldView.Parent as ViewGroup;
			// Remembers the old view's slot: if it sat at index 2 in its parent, the replacement
			// is added at 2; with no parent, the index is -1 and nothing is re-added.
			int index = parent?.IndexOfChild(oldView) ?? -1;
			((IElementHandler)this).DisconnectHandler();
			parent?.RemoveView(oldView);
			SetVirtualView(view);
			if(parent != null && PlatformView.Parent == null)
				parent.AddView(PlatformView, index);
		}
	}
}
