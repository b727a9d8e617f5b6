/*
 * Run drives one plain button and two toggle buttons through press, release and tap with no
 * platform present, and prints their state after each step. DemoButton exists so that Run can call
 * the Raise hooks and read IsChecked and the background.
 */
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

// Derives a button as a library caller does, taps it as a platform would (press, release, tap)
// and prints what changed: Clicked, the command's parameter, IsChecked in a group, the colours.
static class ButtonDemo {
	public static void Run() {
		var save = new DemoButton(false) { Command = new Command<object>(x => Console.WriteLine($"  command ran with {x}")), CommandParameter = "save" };
		save.Clicked += (s, e) => Console.WriteLine("  Clicked");
		save.BackgroundColor = Colors.White;
		save.PressedBackgroundColor = Colors.LightGray;
		Console.WriteLine($"Button: background {save.Shown}");
		save.Press();
		Console.WriteLine($"  pressed: background {save.Shown}, IsPressed {save.IsPressed}");
		save.Release();
		Console.WriteLine($"  released: background {save.Shown}");
		save.DoTap();

		var left = new DemoButton(true);
		var right = new DemoButton(true);
		// The Window itself is discarded; building it puts left and right together on one page
		// before either is tapped.
		_ = new Window(new ContentPage { Content = new StackLayout { Children = { left, right } } });
		left.DoTap();
		Console.WriteLine($"Toggle group: tap left -> left {left.Checked}, right {right.Checked}");
		right.DoTap();
		Console.WriteLine($"  tap right -> left {left.Checked}, right {right.Checked}");
		right.DoTap();
		Console.WriteLine($"  tap right again -> right {right.Checked} (no uncheck in a group)");
	}

	class DemoButton : DXButtonBase {
		public DemoButton(bool toggle) {
			IsToggleButton = toggle;
			// A plain button gets no GroupName, so only the toggle pair shares the "demo" group
			// name.
			GroupName = toggle ? "demo" : null;
		}
		protected override string GlobalGroupScope => "demo";
		public bool Checked => IsChecked;
		/// <summary>
		/// When there is no colour, the null passes through ?. and prints as "none" rather than
		/// throwing.
		/// </summary>
		public string Shown => CoreBackground.Color?.ToArgbHex() ?? "none";
		public void Press() => RaiseTapPressed(Point.Zero);
		public void Release() => RaiseTapReleased(Point.Zero);
		public void DoTap() => RaiseTap(Point.Zero);
	}
}
