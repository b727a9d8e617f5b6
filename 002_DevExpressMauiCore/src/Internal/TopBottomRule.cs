/*
 * Rule kinds: top or bottom by item count or percent, or above or below the average.
 */
namespace DevExpress.Maui.Core.Internal {
	public enum TopBottomRule {
		TopItems,
		TopPercent,
		BottomItems,
		BottomPercent,
		AboveAverage,
		BelowAverage
	}
}
