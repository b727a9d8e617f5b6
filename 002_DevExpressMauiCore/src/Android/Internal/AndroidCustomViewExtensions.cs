/*
 * Converts a MAUI Font to an Android Typeface, resolving it through the font manager obtained from
 * the given element.
 */
using Android.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using DevExpress.Maui.Core.Internal;
namespace DevExpress.Maui.Core.Android.Internal {
    internal static class AndroidCustomViewExtensions {
        internal static Typeface ConvertToTypeface(this Font font, Element element) {
            return font.ToTypeface(element.GetFontManager());
        }
    }
}
