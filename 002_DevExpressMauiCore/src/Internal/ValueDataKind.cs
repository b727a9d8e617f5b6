/*
 * Tags how a value is given: as a literal, a property name, a local date-time function or a
 * parameter.
 */
namespace DevExpress.Maui.Core.Internal {
	public enum ValueDataKind {
		Value,
		PropertyName,
		LocalDateTimeFunction,
		Parameter,
	}
}
