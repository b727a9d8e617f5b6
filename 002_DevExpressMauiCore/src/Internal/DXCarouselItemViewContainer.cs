namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// The scroll view that holds one page of a DXCarouselItemPanel.
	/// </summary>
	public class DXCarouselItemViewContainer : DXScrollView {
	}
}
