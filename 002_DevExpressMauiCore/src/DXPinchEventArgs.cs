using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// One step of a pinch: Scale is the change since the previous step, around Point in the view's
	/// own coordinates.
	/// </summary>
	public class DXPinchEventArgs : EventArgs {
		public DXPinchEventArgs(Point point, double scale, GestureStatus statusType) {
			Point = point;
			Scale = scale;
			StatusType = statusType;
		}
		public Point Point { get; }
		public double Scale { get; }
		public GestureStatus StatusType { get; }
	}
}
