using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	public static class MauiReflection {
		public static class Element {
			/// <summary>
			/// Sets the value as a platform view reporting a change would, so a two-way binding
			/// passes it back to its source.
			/// </summary>
			public static void SetValueFromRenderer(Microsoft.Maui.Controls.Element element, BindableProperty property, object value) {
				((IElementController)element).SetValueFromRenderer(property, value);
			}
		}
	}
}
