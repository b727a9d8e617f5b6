/*
 * Selects whether a rule targets unique values or duplicate values.
 */
namespace DevExpress.Maui.Core.Internal {
	public enum UniqueDuplicateRule {
		Unique,
		Duplicate
	}
}
