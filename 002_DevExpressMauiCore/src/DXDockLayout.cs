/*
 * Gives get and set access to a child's Dock and passes Dock changes on to the parent layout.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core {
	public partial class DXDockLayout : DXLayoutBase {
		public static Dock GetDock(VisualElement x) => (Dock)x.GetValue(DockProperty);
		public static void SetDock(VisualElement x, Dock v) => x.SetValue(DockProperty, v);
		/// <summary>
		/// Does nothing for non-visual objects or for elements whose parent is not a DXDockLayout.
		/// </summary>
		static void InvalidateMeasure(BindableObject x) {
			if(!(x is VisualElement))
				return;
			var dock = ((VisualElement)x).Parent as DXDockLayout;
			if(dock is null) return;
			dock.InvalidateMeasure(true);
		}
	}
}
