namespace DevExpress.Maui.Core {
	/// <summary>
	/// The side of a DXDockLayout that a child sticks to.
	/// </summary>
	public enum Dock {
		Left,
		Top,
		Right,
		Bottom
	}
}
