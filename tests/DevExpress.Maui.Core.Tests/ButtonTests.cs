/*
 * Tests DXButtonBase through a small subclass that exposes its protected state and gesture
 * raisers. A tap goes through RaiseTap, which fires Clicked. On toggle buttons it also flips
 * IsChecked, if CheckedChanging lets it, and it runs Command. The tests then read the background,
 * text colour and content scale the button shows in each state.
 */
using DevExpress.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests;

public class ButtonTests {
	// DXButtonBase is abstract and the library derives nothing from it: a caller's own button.
	class TestButton : DXButtonBase {
		/// <summary>
		/// Every check change passes through CheckedChanging, so setting CancelChecking vetoes it
		/// for any tap on this button.
		/// </summary>
		public TestButton(bool toggle = false, string group = null) {
			IsToggleButton = toggle;
			GroupName = group;
			CheckedChanging += (s, e) => e.Cancel = CancelChecking;
		}
		protected override string GlobalGroupScope => "tests";
		public bool CancelChecking { get; set; }
		/// <summary>
		/// These new members re-expose base state under public accessors so the tests can read and
		/// set it.
		/// </summary>
		public new bool IsChecked { get => base.IsChecked; set => base.IsChecked = value; }
		public new bool AllowUncheckInGroup { get => base.AllowUncheckInGroup; set => base.AllowUncheckInGroup = value; }
		public Color ShownBackground => CoreBackground.Color;
		public Color ShownText => ContentConnector.TextColor;
		public double ShownScale => CoreContentScale;
		/// <summary>
		/// These raise gestures at Point.Zero the way a platform handler reports them.
		/// </summary>
		public void DoTap() => RaiseTap(Point.Zero);
		public void Press() => RaiseTapPressed(Point.Zero);
		public void Release() => RaiseTapReleased(Point.Zero);
		/// <summary>
		/// The state test expects these defaults: a green background when checked and yellow text
		/// while pressed.
		/// </summary>
		protected override void UpdateAppearanceDefaultValues() {
			ActualAppearance.DefaultCheckedBackgroundColor = Colors.Green;
			ActualAppearance.DefaultPressedTextColor = Colors.Yellow;
		}
	}

	[Fact]
	public void TapRaisesClickedAndRunsCommandWithParameter() {
		object parameter = null;
		int clicks = 0;
		var button = new TestButton { Command = new Command<object>(x => parameter = x), CommandParameter = "p" };
		button.Clicked += (s, e) => clicks++;
		button.DoTap();
		Assert.Equal(1, clicks);
		Assert.Equal("p", parameter);
		// A tap alone does not leave the button pressed.
		Assert.False(button.IsPressed);
	}

	[Fact]
	public void CommandThatCannotExecuteDisablesButton() {
		bool canExecute = false;
		var command = new Command(() => { }, () => canExecute);
		var button = new TestButton { Command = command };
		// IsEnabled follows CanExecute at once, and again after each ChangeCanExecute.
		Assert.False(button.IsEnabled);
		canExecute = true;
		command.ChangeCanExecute();
		Assert.True(button.IsEnabled);
	}

	[Fact]
	public void ToggleTapFlipsIsCheckedAndPassesItToCommand() {
		var parameters = new List<object>();
		var button = new TestButton(toggle: true) { Command = new Command<object>(parameters.Add) };
		button.DoTap();
		Assert.True(button.IsChecked);
		button.DoTap();
		Assert.False(button.IsChecked);
		// On a toggle button the command receives the new IsChecked, so it sees true and then
		// false.
		Assert.Equal(new object[] { true, false }, parameters);
	}

	[Fact]
	public void CancelledCheckedChangingKeepsIsChecked() {
		int clicks = 0;
		bool executed = false;
		var button = new TestButton(toggle: true) { CancelChecking = true, Command = new Command(() => executed = true) };
		button.Clicked += (s, e) => clicks++;
		button.DoTap();
		// The veto keeps IsChecked false and skips the command, yet Clicked still fires once.
		Assert.False(button.IsChecked);
		Assert.Equal(1, clicks);
		Assert.False(executed);
	}

	[Fact]
	public void CheckingOneButtonOfAGroupOnAPageUnchecksTheOthers() {
		TestButton[] Show(int count) {
			var buttons = Enumerable.Range(0, count).Select(x => new TestButton(true, "g")).ToArray();
			var stack = new StackLayout();
			foreach(var button in buttons)
				stack.Children.Add(button);
			// Each call builds its own window and page, so the lone button shares the group name
			// "g" with the three but not their page.
			_ = new Window(new ContentPage { Content = stack });
			return buttons;
		}
		var page = Show(3);
		var other = Show(1)[0];
		other.DoTap();
		page[0].DoTap();
		page[1].DoTap();
		// Tapping page[1] unchecks page[0], while other, on another page, stays checked.
		Assert.Equal(new[] { false, true, false }, page.Select(x => x.IsChecked));
		Assert.True(other.IsChecked);
		page[1].DoTap();
		// Tapping the checked member of a group keeps it checked until AllowUncheckInGroup is set.
		Assert.True(page[1].IsChecked);
		page[1].AllowUncheckInGroup = true;
		page[1].DoTap();
		Assert.False(page[1].IsChecked);
	}

	[Fact]
	public void StatesTakeColoursFromStatePropertiesAndAppearance() {
		var button = new TestButton(toggle: true) { TextColor = Colors.Black, DisabledBackgroundColor = Colors.Gray, PressedBackgroundColor = Colors.Blue };
		button.BackgroundColor = Colors.Red;
		Assert.Equal(Colors.Red, button.ShownBackground);
		Assert.Equal(Colors.Black, button.ShownText);
		button.Press();
		// While pressed the button shows PressedBackgroundColor blue, the appearance's yellow
		// pressed text and content scaled to 0.95.
		Assert.Equal((Colors.Blue, Colors.Yellow, 0.95), (button.ShownBackground, button.ShownText, button.ShownScale));
		button.Release();
		button.DoTap();
		// Released and checked, it shows the default checked green at scale 1. The next tap
		// unchecks it, so once disabled it shows DisabledBackgroundColor gray.
		Assert.Equal((Colors.Green, 1d), (button.ShownBackground, button.ShownScale));
		button.DoTap();
		button.IsEnabled = false;
		Assert.Equal(Colors.Gray, button.ShownBackground);
	}
}
