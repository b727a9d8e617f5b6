/*
 * Declares the layout's bindable properties and connects its measure and arrange passes to
 * Calculator. A change to spacing, StretchLastItem or InverseLayout invalidates the layout's own
 * measure, while a change to a child's Dock goes through the static helper, which finds the
 * child's parent. Only visible children take part, each paired with its attached Dock value.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Linq;

namespace DevExpress.Maui.Core {
	public partial class DXDockLayout {
		/// <summary>
		/// This is set on children, not on the layout; a child with no value set docks Left.
		/// </summary>
		public static readonly BindableProperty DockProperty = BindableProperty.CreateAttached("Dock", typeof(Dock), typeof(DXDockLayout), Dock.Left, propertyChanged: (x, o, n) => {
			InvalidateMeasure(x);
		});
		public static readonly BindableProperty VerticalSpacingProperty = BindableProperty.Create("VerticalSpacing", typeof(double), typeof(DXDockLayout), default(double), propertyChanged: (x, ov, nv) => {
			((DXDockLayout)x).InvalidateMeasure(false);
		});
		public static readonly BindableProperty HorizontalSpacingProperty = BindableProperty.Create("HorizontalSpacing", typeof(double), typeof(DXDockLayout), default(double), propertyChanged: (x, ov, nv) => {
			((DXDockLayout)x).InvalidateMeasure(false);
		});
		/// <summary>
		/// Defaults to true, so the last visible child fills the leftover space unless this is
		/// turned off.
		/// </summary>
		public static readonly BindableProperty StretchLastItemProperty = BindableProperty.Create("StretchLastItem", typeof(bool), typeof(DXDockLayout), true, propertyChanged: (x, ov, nv) => {
			((DXDockLayout)x).InvalidateMeasure(false);
		});
		internal static readonly BindableProperty InverseLayoutProperty = BindableProperty.Create("InverseLayout", typeof(bool), typeof(DXDockLayout), false, propertyChanged: (x, ov, nv) => {
			((DXDockLayout)x).InvalidateMeasure(false);
		});
		public double VerticalSpacing {
			get => (double)GetValue(VerticalSpacingProperty);
			set => SetValue(VerticalSpacingProperty, value);
		}
		public double HorizontalSpacing {
			get => (double)GetValue(HorizontalSpacingProperty);
			set => SetValue(HorizontalSpacingProperty, value);
		}
		public bool StretchLastItem {
			get => (bool)GetValue(StretchLastItemProperty);
			set => SetValue(StretchLastItemProperty, value);
		}
		internal bool InverseLayout {
			get => (bool)GetValue(InverseLayoutProperty);
			set => SetValue(InverseLayoutProperty, value);
		}
		protected override bool InverseLayoutCore => InverseLayout;
		/// <summary>
		/// The child sequence is lazy, so Calculator's count and its loop each filter Children
		/// again; hidden children take up neither space nor spacing.
		/// </summary>
		protected override Size MeasureCore(Size s) => Calculator.Measure(s, HorizontalSpacing, VerticalSpacing, (x, s) => MeasureChild(x, s), Children.Where(x => x.IsVisible).Select(x => (x, GetDock(x))));
		protected override void ArrangeCore(Rect r) => Calculator.Arrange(r.Location, r.Size, HorizontalSpacing, VerticalSpacing, StretchLastItem, (x) => GetDesiredSize(x), (x, p, s) => ArrangeChild(x, new Rect(p, s)), Children.Where(x => x.IsVisible).Select(x => (x, GetDock(x))));
	}
}
