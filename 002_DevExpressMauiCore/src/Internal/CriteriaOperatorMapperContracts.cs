/*
 * Generic callbacks that map filter criteria parts to a caller-chosen T; the Not callback wraps an
 * already-mapped T.
 */
using DevExpress.Data.Filtering;
namespace DevExpress.Maui.Core.Internal {
	public delegate T InOperatorMapper<T>(string propertyName, object[] values);
	public delegate T UnaryOperatorMapper<T>(string propertyName, UnaryOperatorType operatorType);
	public delegate T NotOperatorMapper<T>(T operand);
	public delegate T NullMapper<T>();
}
