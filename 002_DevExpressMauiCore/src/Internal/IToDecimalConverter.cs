/*
 * Converts any object value to a decimal; each implementer decides which inputs it accepts.
 */
namespace DevExpress.Maui.Core.Internal {
	public interface IToDecimalConverter {
		decimal ToDecimal(object value);
	}
}
