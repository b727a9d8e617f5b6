using Microsoft.Maui;
using Microsoft.Maui.Handlers;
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
		/// A platform-less target has no image view to tint; a platform applies the colour here.
		/// </summary>
		public static void MapTintColor(DXImageHandler handler, DXImage image) { }
	}
}
