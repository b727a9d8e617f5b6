namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// What a panel needs from the scroll view that holds one of its pages: the visible size and
	/// the zoom of its content.
	/// </summary>
	public interface IDXScrollView {
		double ViewportWidth { get; }
		double ViewportHeight { get; }
		void SetZoomFactor(double zoomFactor);
	}
}
