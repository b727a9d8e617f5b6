using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// Point is where the touch is, in the view's own coordinates.
	/// </summary>
	public class DXTapEventArgs : EventArgs {
		public DXTapEventArgs(Point point) { Point = point; }
		public Point Point { get; }
	}
	/// <summary>
	/// Point is the distance moved since the pan started.
	/// </summary>
	public class DXPanEventArgs : EventArgs {
		public DXPanEventArgs(Point point, GestureStatus statusType) { Point = point; StatusType = statusType; }
		public Point Point { get; }
		public GestureStatus StatusType { get; }
	}
	public class DXSwipeEventArgs : EventArgs {
		public DXSwipeEventArgs(SwipeDirection direction) { Direction = direction; }
		public SwipeDirection Direction { get; }
	}
}
