namespace DevExpress.Maui.Core {
	/// <summary>
	/// How a DXStackLayout places its children along its orientation.
	/// </summary>
	public enum LayoutItemAlignment {
		Start,
		Center,
		Fill,
		FillUniform,
		SpaceAround,
		SpaceBetween,
		SpaceEvenly
	}
}
