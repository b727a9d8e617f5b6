using System;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// Shows one Content view, placed by the appearance's default content alignments, and paints
	/// its background and border and the text and icon colours of the content from the actual
	/// appearance. Labels in the content take the text colour, DXImages the icon colour as tint.
	/// </summary>
	public class DXContentPresenter : DXViewBase {
		public static readonly BindableProperty ContentProperty;
		public static readonly BindableProperty BorderColorProperty;
		public static readonly BindableProperty TextColorProperty;
		public static readonly BindableProperty IconColorProperty;

		static readonly BPRegistrar<DXContentPresenter> registrar = new BPRegistrar<DXContentPresenter>();

		static DXContentPresenter() {
			ContentProperty = registrar.Create<View>(nameof(Content), null, (x, ov, nv) => x.OnContentChanged(ov, nv));
			BorderColorProperty = registrar.Create<Color>(nameof(BorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			TextColorProperty = registrar.Create<Color>(nameof(TextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			IconColorProperty = registrar.Create<Color>(nameof(IconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
		}

		Appearance actualAppearance;
		DXContentConnector contentConnector;
		DXIconConnector iconConnector;
		double coreContentScale = 1d;

		public DXContentPresenter() {
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		public View Content {
			get { return (View)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}
		public Color BorderColor {
			get { return (Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}
		public Color TextColor {
			get { return (Color)GetValue(TextColorProperty); }
			set { SetValue(TextColorProperty, value); }
		}
		public Color IconColor {
			get { return (Color)GetValue(IconColorProperty); }
			set { SetValue(IconColorProperty, value); }
		}

		/// <summary>
		/// Created on first use, then given its defaults by UpdateAppearanceDefaultValues.
		/// </summary>
		protected Appearance ActualAppearance {
			get {
				if(actualAppearance == null) {
					actualAppearance = CreateActualAppearance();
					UpdateAppearanceDefaultValues();
				}
				return actualAppearance;
			}
		}
		protected DXContentConnector ContentConnector => contentConnector ??= new DXContentConnector(ApplyToContent);
		protected DXIconConnector IconConnector => iconConnector ??= new DXIconConnector(ApplyToContent);
		/// <summary>
		/// The scale of the content, 1 for its own size.
		/// </summary>
		protected double CoreContentScale { get { return coreContentScale; } set { SetPropertyHelper.Set(ref coreContentScale, value, ApplyToContent); } }
		/// <summary>
		/// A solid colour brush gives its colour, any other non-empty Background brush is kept as
		/// a brush, else the appearance's background colour.
		/// </summary>
		protected DXBrushConnector.ColorOrBrush BackgroundColorOrBrush {
			get {
				var brush = Background;
				if(brush is SolidColorBrush solid && solid.Color != null)
					return new DXBrushConnector.ColorOrBrush(solid.Color, null);
				return Brush.IsNullOrEmpty(brush) ? new DXBrushConnector.ColorOrBrush(ActualAppearance.BackgroundColor, null) : new DXBrushConnector.ColorOrBrush(null, brush);
			}
		}

		protected virtual Appearance CreateActualAppearance() => new Appearance(this);
		protected virtual void UpdateAppearanceDefaultValues() { }
		protected virtual void UpdateCoreProperties() {
			CoreBackground = BackgroundColorOrBrush;
			CoreBorderColor = ActualAppearance.BorderColor;
			ContentConnector.TextColor = ActualAppearance.TextColor;
			IconConnector.IconColor = ActualAppearance.IconColor;
		}
		protected virtual void OnThemeChanged() {
			if(actualAppearance != null)
				UpdateAppearanceDefaultValues();
			UpdateCoreProperties();
		}
		protected virtual void OnLoaded(object sender, EventArgs e) {
			UpdateCoreProperties();
		}
		protected virtual void OnUnloaded(object sender, EventArgs e) { }
		protected virtual void OnIsEnabledChanged() { }
		protected override void OnPropertyChanged(string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			if(propertyName == IsEnabledProperty.PropertyName)
				OnIsEnabledChanged();
			else if(propertyName == BackgroundColorProperty.PropertyName || propertyName == BackgroundProperty.PropertyName)
				UpdateCoreProperties();
		}
		protected override Size MeasureCore(Size s) => Content == null ? Size.Zero : MeasureChild(Content, s);
		protected override void ArrangeCore(Rect bounds) {
			if(Content == null)
				return;
			var size = GetDesiredSize(Content);
			var (x, width) = Align(bounds.X, bounds.Width, size.Width, ActualAppearance.DefaultHorizontalContentAlignment);
			var (y, height) = Align(bounds.Y, bounds.Height, size.Height, ActualAppearance.DefaultVerticalContentAlignment);
			ArrangeChild(Content, new Rect(x, y, width, height));
		}
		static (double, double) Align(double start, double length, double size, LayoutAlignment alignment) {
			size = Math.Min(size, length);
			switch(alignment) {
				case LayoutAlignment.Start: return (start, size);
				case LayoutAlignment.Center: return (start + (length - size) / 2, size);
				case LayoutAlignment.End: return (start + length - size, size);
				default: return (start, length);
			}
		}
		void OnContentChanged(View ov, View nv) {
			ReplaceVisualChild(ov, nv);
			ApplyToContent();
		}
		/// <summary>
		/// Colours left null keep the content's own.
		/// </summary>
		void ApplyToContent() {
			if(Content == null)
				return;
			Content.Scale = CoreContentScale;
			foreach(var element in ((IVisualTreeElement)Content).GetVisualTreeDescendants()) {
				if(element is Label label && ContentConnector.TextColor != null)
					label.TextColor = ContentConnector.TextColor;
				if(element is DXImage image && IconConnector.IconColor != null)
					image.TintColor = IconConnector.IconColor;
			}
		}

		/// <summary>
		/// Each colour is the owner's explicit property when set, otherwise the default that a
		/// derived appearance assigns.
		/// </summary>
		protected class Appearance {
			public Appearance(DXContentPresenter owner) {
				Owner = owner;
			}
			protected DXContentPresenter Owner { get; }
			public LayoutAlignment DefaultHorizontalContentAlignment { get; set; } = LayoutAlignment.Fill;
			public LayoutAlignment DefaultVerticalContentAlignment { get; set; } = LayoutAlignment.Fill;
			public Color DefaultBackgroundColor { get; set; }
			public Color DefaultBorderColor { get; set; }
			public Color DefaultTextColor { get; set; }
			public Color DefaultIconColor { get; set; }
			public Color BackgroundColor { get { return Owner.BackgroundColor ?? DefaultBackgroundColor; } }
			public Color BorderColor { get { return Owner.BorderColor ?? DefaultBorderColor; } }
			public Color TextColor { get { return Owner.TextColor ?? DefaultTextColor; } }
			public Color IconColor { get { return Owner.IconColor ?? DefaultIconColor; } }
		}
		/// <summary>
		/// The text colour given to the content; each change is applied at once.
		/// </summary>
		protected internal class DXContentConnector {
			readonly Action changed;
			Color textColor;
			public DXContentConnector(Action changed) {
				this.changed = changed;
			}
			public Color TextColor { get { return textColor; } set { SetPropertyHelper.Set(ref textColor, value, changed); } }
		}
		/// <summary>
		/// The icon colour given to the content; each change is applied at once.
		/// </summary>
		protected internal class DXIconConnector {
			readonly Action changed;
			Color iconColor;
			public DXIconConnector(Action changed) {
				this.changed = changed;
			}
			public Color IconColor { get { return iconColor; } set { SetPropertyHelper.Set(ref iconColor, value, changed); } }
		}
	}
}
