using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// A control's own theme; on a change the control reloads its appearance defaults
	/// (UpdateAppearanceDefaultValues), where a derived control reads it.
	/// </summary>
	public class Theme { }
	/// <summary>
	/// The colour a theme's palette is derived from.
	/// </summary>
	public readonly record struct ThemeSeedColor(Color Color);
}
