using Microsoft.Maui.Devices;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// The main display's size in device-independent units. Without a platform the display info is
	/// empty (density 0), and both sizes are 0.
	/// </summary>
	public static class DisplayHelper {
		public static double CurrentScreenWidth => ToUnits(DeviceDisplay.Current.MainDisplayInfo.Width);
		public static double CurrentScreenHeight => ToUnits(DeviceDisplay.Current.MainDisplayInfo.Height);
		static double ToUnits(double pixels) {
			double density = DeviceDisplay.Current.MainDisplayInfo.Density;
			return density > 0 ? pixels / density : 0;
		}
	}
}
