/*
 * Extends the MAUI Image with a bindable TintColor, and maps the DXImage type to DXImageHandler.
 */
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;
namespace DevExpress.Maui.Core {
    public class DXImage : Microsoft.Maui.Controls.Image {
        public static readonly BindableProperty TintColorProperty = BindingUtils.Instance.CreateBindableProperty<DXImage, Color>(o => o.TintColor, DXColor.Default, BindingMode.OneWay);
        static DXImage() {
            // The static constructor runs once, before the first instance or static member is
            // used, so the mapping exists before any DXImage is rendered.
            DevExpressHandlers.TryAddHandler<DXImage, DXImageHandler>();
        }
        public Color TintColor { get => (Color)GetValue(TintColorProperty); set => SetValue(TintColorProperty, value); }
    }
}
