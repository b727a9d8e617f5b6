using Microsoft.Maui;
using Microsoft.Maui.Handlers;
#if ANDROID
using DevExpress.Maui.Core.Android.Internal;
#endif
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// MAUI's image handler with TintColor mapped as well.
	/// </summary>
	public class DXImageHandler : ImageHandler {
		public static readonly IPropertyMapper<DXImage, DXImageHandler> DXImageMapper = new PropertyMapper<DXImage, DXImageHandler>(Mapper) {
			[nameof(DXImage.TintColor)] = MapTintColor,
		};
		public DXImageHandler()
			: base(DXImageMapper) { }
		/// <summary>
		/// On Android the image view is tinted with the colour, or untinted when none is set; a
		/// platform-less target has no image view to tint.
		/// </summary>
		public static void MapTintColor(DXImageHandler handler, DXImage image) {
#if ANDROID
			handler.PlatformView.ImageTintList = image.TintColor == null ? null : global::Android.Content.Res.ColorStateList.ValueOf(image.TintColor.ToAndroidIconColorDX());
#endif
		}
	}
}
