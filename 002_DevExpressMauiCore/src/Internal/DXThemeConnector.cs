using System;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Holds a control's own theme and seed colour and reports each change through themeChanged.
	/// </summary>
	public class DXThemeConnector {
		readonly Action themeChanged;
		Theme theme;
		ThemeSeedColor? themeSeedColor;
		public DXThemeConnector(Action themeChanged) {
			this.themeChanged = themeChanged;
		}
		public Theme Theme { get { return theme; } set { SetPropertyHelper.Set(ref theme, value, themeChanged); } }
		public ThemeSeedColor? ThemeSeedColor { get { return themeSeedColor; } set { SetPropertyHelper.Set(ref themeSeedColor, value, themeChanged); } }
	}
}
