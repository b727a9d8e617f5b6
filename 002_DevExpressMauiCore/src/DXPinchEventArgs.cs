using System;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// The arguments of DXScrollView.Pinch, which the carousel passes on.
	/// </summary>
	public class DXPinchEventArgs : EventArgs {
	}
}
