/*
 * A button control that turns its enabled, pressed and checked flags into one of six visual states
 * and moves background, border, text color, icon color and content scale to match, animated or at
 * once. Bindable properties registered in the static constructor either forward their values to
 * connector objects (theme, command, toggle group) or call UpdateCoreProperties to recompute the
 * state. A tap raises TapPressed, Tap and TapReleased, which drive IsPressed. For toggle buttons,
 * Tap also flips IsChecked unless CheckedChanging vetoes it, then raises Clicked and runs the
 * command. Grouped toggle buttons use the shared Messenger to uncheck peers with the same group
 * name, global scope and visual scope whenever one of them becomes checked.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using XamarinColors = Microsoft.Maui.Graphics.Colors;
using XamarinColor = Microsoft.Maui.Graphics.Color;
namespace DevExpress.Maui.Core {
	public abstract class DXButtonBase : DXContentPresenter {

		#region non-dynamic properties

		public static readonly BindableProperty ThemeProperty;
		public static readonly BindableProperty ThemeSeedColorProperty;
		public static readonly BindableProperty CommandProperty;
		public static readonly BindableProperty CommandParameterProperty;
		protected static readonly BindableProperty IsCheckedProperty;
		protected static readonly BindableProperty GroupNameProperty;
		protected static readonly BindableProperty AllowUncheckInGroupProperty;
		protected static readonly BindableProperty IsGroupScopeProperty = ToggleButtonGroupConnector.IsGroupScopeProperty;

		/// <summary>
		/// Shared by every property registration in the static constructor below; field
		/// initializers run before the static constructor body, so it already exists there.
		/// </summary>
		static readonly BPRegistrar<DXButtonBase> registrar = new BPRegistrar<DXButtonBase>();

		/// <summary>
		/// Each registration passes a change callback. Theme, command and group properties copy the
		/// new value into the matching connector. Each color property calls UpdateCoreProperties,
		/// so a new color is applied at once, without animation, in whatever state the button is
		/// in.
		/// </summary>
		static DXButtonBase() {
			ThemeProperty = registrar.Create<Theme>(nameof(Theme), null, (x, ov, nv) => x.ThemeConnector.Theme = nv);
			ThemeSeedColorProperty = registrar.Create<ThemeSeedColor?>(nameof(ThemeSeedColor), null, (x, ov, nv) => x.ThemeConnector.ThemeSeedColor = nv);
			CommandProperty = registrar.Create<ICommand>(nameof(Command), null, (x, ov, nv) => x.CommandConnector.Command = nv);
			CommandParameterProperty = registrar.Create<object>(nameof(CommandParameter), null, (x, ov, nv) => x.CommandConnector.CommandParameter = nv);
			// Registered TwoWay by default, so checked changes made by taps or by a group uncheck
			// reach a bound source without an explicit binding mode.
			IsCheckedProperty = registrar.Create<bool>(nameof(IsChecked), false, (x, ov, nv) => x.OnIsCheckedChanged(ov, nv), null, null, BindingMode.TwoWay);
			GroupNameProperty = registrar.Create<string>(nameof(GroupName), null, (x, ov, nv) => x.ToggleGroupConnector.GroupName = nv);
			AllowUncheckInGroupProperty = registrar.Create(nameof(AllowUncheckInGroup), false, (x, ov, nv) => x.ToggleGroupConnector.AllowUncheckInGroup = nv);
			// Read-only key: only the private IsPressed setter can change the value; the callback
			// recomputes the visual state with the pressed state allowed.
			IsPressedPropertyKey = registrar.CreateReadOnly(nameof(IsPressed), false, (x, ov, nv) => x.OnIsPressedChanged(ov, nv));
			IsPressedProperty = IsPressedPropertyKey.BindableProperty;
			// No change callback: the duration is read each time a state animation starts, so a
			// change affects only later transitions.
			AnimationDurationProperty = registrar.Create(nameof(AnimationDuration), TimeSpan.FromMilliseconds(120));
			// No change callback: GetActualScale reads this value at the next state change. The
			// default of 0.95 shrinks content to 95% while pressed.
			PressedScaleProperty = registrar.Create(nameof(PressedScale), 0.95);
			PressedBackgroundColorProperty = registrar.Create<XamarinColor>(nameof(PressedBackgroundColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			DisabledBackgroundColorProperty = registrar.Create<XamarinColor>(nameof(DisabledBackgroundColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedBackgroundColorProperty = registrar.Create<XamarinColor>(nameof(CheckedBackgroundColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedPressedBackgroundColorProperty = registrar.Create<XamarinColor>(nameof(CheckedPressedBackgroundColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedDisabledBackgroundColorProperty = registrar.Create<XamarinColor>(nameof(CheckedDisabledBackgroundColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			PressedBorderColorProperty = registrar.Create<XamarinColor>(nameof(PressedBorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			DisabledBorderColorProperty = registrar.Create<XamarinColor>(nameof(DisabledBorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedBorderColorProperty = registrar.Create<XamarinColor>(nameof(CheckedBorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedPressedBorderColorProperty = registrar.Create<XamarinColor>(nameof(CheckedPressedBorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedDisabledBorderColorProperty = registrar.Create<XamarinColor>(nameof(CheckedDisabledBorderColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			PressedTextColorProperty = registrar.Create<XamarinColor>(nameof(PressedTextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			DisabledTextColorProperty = registrar.Create<XamarinColor>(nameof(DisabledTextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedTextColorProperty = registrar.Create<XamarinColor>(nameof(CheckedTextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedPressedTextColorProperty = registrar.Create<XamarinColor>(nameof(CheckedPressedTextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedDisabledTextColorProperty = registrar.Create<XamarinColor>(nameof(CheckedDisabledTextColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			PressedIconColorProperty = registrar.Create<XamarinColor>(nameof(PressedIconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			DisabledIconColorProperty = registrar.Create<XamarinColor>(nameof(DisabledIconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedIconColorProperty = registrar.Create<XamarinColor>(nameof(CheckedIconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedPressedIconColorProperty = registrar.Create<XamarinColor>(nameof(CheckedPressedIconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
			CheckedDisabledIconColorProperty = registrar.Create<XamarinColor>(nameof(CheckedDisabledIconColor), null, (x, ov, nv) => x.UpdateCoreProperties());
		}

		#endregion

		#region readonly properties

		/// <summary>
		/// Each connector getter calls EnsureCtor before returning its field. The field is assigned
		/// only in OnBeforeCtor, and the property callbacks in the static constructor reach the
		/// connectors through these getters.
		/// </summary>
		protected internal DXCommandConnector CommandConnector {
			get {
				EnsureCtor();
				return commandConnector;
			}
		}
		protected DXThemeConnector ThemeConnector {
			get {
				EnsureCtor();
				return themeConnector;
			}
		}
		DXVisualStateConnector<ButtonState> VisualStateConnector {
			get {
				EnsureCtor();
				return visualStateConnector;
			}
		}
		ToggleButtonGroupConnector ToggleGroupConnector {
			get {
				EnsureCtor();
				return toggleGroupConnector;
			}
		}

		/// <summary>
		/// Safe cast because CreateActualAppearance below always creates the nested Appearance
		/// type.
		/// </summary>
		protected Appearance ActualAppearance => (Appearance)base.ActualAppearance;

		/// <summary>
		/// Thin wrappers over the attached IsGroupScope property that decides which ancestor bounds
		/// a toggle group.
		/// </summary>
		protected static bool GetIsGroupScope(BindableObject x) => ToggleButtonGroupConnector.GetIsGroupScope(x);
		protected static void SetIsGroupScope(BindableObject x, bool value) => ToggleButtonGroupConnector.SetIsGroupScope(x, value);

		#endregion

		public Theme Theme {
			get { return (Theme)GetValue(ThemeProperty); }
			set { SetValue(ThemeProperty, value); }
		}

		public ThemeSeedColor? ThemeSeedColor {
			get { return (ThemeSeedColor?)GetValue(ThemeSeedColorProperty); }
			set { SetValue(ThemeSeedColorProperty, value); }
		}

		public ICommand Command {
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public object CommandParameter {
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		protected internal bool IsChecked {
			get { return (bool)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}

		protected internal string GroupName {
			get { return (string)GetValue(GroupNameProperty); }
			set { SetValue(GroupNameProperty, value); }
		}

		protected internal bool AllowUncheckInGroup {
			get { return (bool)GetValue(AllowUncheckInGroupProperty); }
			set { SetValue(AllowUncheckInGroupProperty, value); }
		}
		
		/// <summary>
		/// Re-exposes the base tap events publicly. OnBeforeCtor subscribes the button's own
		/// handlers to them.
		/// </summary>
		public new event EventHandler<DXTapEventArgs> Tap {
			add { base.Tap += value; }
			remove { base.Tap -= value; }
		}

		public new event EventHandler<DXTapEventArgs> TapPressed {
			add { base.TapPressed += value; }
			remove { base.TapPressed -= value; }
		}

		public new event EventHandler<DXTapEventArgs> TapReleased {
			add { base.TapReleased += value; }
			remove { base.TapReleased -= value; }
		}

		#region dynamic properties

		static readonly BindablePropertyKey IsPressedPropertyKey;
		public static readonly BindableProperty IsPressedProperty;
		public static readonly BindableProperty AnimationDurationProperty;

		public static readonly BindableProperty PressedScaleProperty;
		public static readonly BindableProperty PressedBackgroundColorProperty;
		public static readonly BindableProperty DisabledBackgroundColorProperty;
		protected static readonly BindableProperty CheckedBackgroundColorProperty;
		protected static readonly BindableProperty CheckedPressedBackgroundColorProperty;
		protected static readonly BindableProperty CheckedDisabledBackgroundColorProperty;
		public static readonly BindableProperty PressedBorderColorProperty;
		public static readonly BindableProperty DisabledBorderColorProperty;
		protected static readonly BindableProperty CheckedBorderColorProperty;
		protected static readonly BindableProperty CheckedPressedBorderColorProperty;
		protected static readonly BindableProperty CheckedDisabledBorderColorProperty;
		public static readonly BindableProperty PressedTextColorProperty;
		public static readonly BindableProperty DisabledTextColorProperty;
		protected static readonly BindableProperty CheckedTextColorProperty;
		protected static readonly BindableProperty CheckedPressedTextColorProperty;
		protected static readonly BindableProperty CheckedDisabledTextColorProperty;
		public static readonly BindableProperty PressedIconColorProperty;
		public static readonly BindableProperty DisabledIconColorProperty;
		protected static readonly BindableProperty CheckedIconColorProperty;
		protected static readonly BindableProperty CheckedPressedIconColorProperty;
		protected static readonly BindableProperty CheckedDisabledIconColorProperty;

		public bool IsPressed {
			get { return (bool)GetValue(IsPressedProperty); }
			private set { SetValue(IsPressedPropertyKey, value); }
		}

		public TimeSpan AnimationDuration {
			get { return (TimeSpan)GetValue(AnimationDurationProperty); }
			set { SetValue(AnimationDurationProperty, value); }
		}

		public double PressedScale {
			get { return (double)GetValue(PressedScaleProperty); }
			set { SetValue(PressedScaleProperty, value); }
		}
		public XamarinColor PressedBackgroundColor {
			get { return (XamarinColor)GetValue(PressedBackgroundColorProperty); }
			set { SetValue(PressedBackgroundColorProperty, value); }
		}
		public XamarinColor DisabledBackgroundColor {
			get { return (XamarinColor)GetValue(DisabledBackgroundColorProperty); }
			set { SetValue(DisabledBackgroundColorProperty, value); }
		}
		protected XamarinColor CheckedBackgroundColor {
			get { return (XamarinColor)GetValue(CheckedBackgroundColorProperty); }
			set { SetValue(CheckedBackgroundColorProperty, value); }
		}
		protected XamarinColor CheckedPressedBackgroundColor {
			get { return (XamarinColor)GetValue(CheckedPressedBackgroundColorProperty); }
			set { SetValue(CheckedPressedBackgroundColorProperty, value); }
		}
		protected XamarinColor CheckedDisabledBackgroundColor {
			get { return (XamarinColor)GetValue(CheckedDisabledBackgroundColorProperty); }
			set { SetValue(CheckedDisabledBackgroundColorProperty, value); }
		}
		public XamarinColor PressedBorderColor {
			get { return (XamarinColor)GetValue(PressedBorderColorProperty); }
			set { SetValue(PressedBorderColorProperty, value); }
		}
		public XamarinColor DisabledBorderColor {
			get { return (XamarinColor)GetValue(DisabledBorderColorProperty); }
			set { SetValue(DisabledBorderColorProperty, value); }
		}
		protected XamarinColor CheckedBorderColor {
			get { return (XamarinColor)GetValue(CheckedBorderColorProperty); }
			set { SetValue(CheckedBorderColorProperty, value); }
		}
		protected XamarinColor CheckedPressedBorderColor {
			get { return (XamarinColor)GetValue(CheckedPressedBorderColorProperty); }
			set { SetValue(CheckedPressedBorderColorProperty, value); }
		}
		protected XamarinColor CheckedDisabledBorderColor {
			get { return (XamarinColor)GetValue(CheckedDisabledBorderColorProperty); }
			set { SetValue(CheckedDisabledBorderColorProperty, value); }
		}
		public XamarinColor PressedTextColor {
			get { return (XamarinColor)GetValue(PressedTextColorProperty); }
			set { SetValue(PressedTextColorProperty, value); }
		}
		public XamarinColor DisabledTextColor {
			get { return (XamarinColor)GetValue(DisabledTextColorProperty); }
			set { SetValue(DisabledTextColorProperty, value); }
		}
		protected XamarinColor CheckedTextColor {
			get { return (XamarinColor)GetValue(CheckedTextColorProperty); }
			set { SetValue(CheckedTextColorProperty, value); }
		}
		protected XamarinColor CheckedPressedTextColor {
			get { return (XamarinColor)GetValue(CheckedPressedTextColorProperty); }
			set { SetValue(CheckedPressedTextColorProperty, value); }
		}
		protected XamarinColor CheckedDisabledTextColor {
			get { return (XamarinColor)GetValue(CheckedDisabledTextColorProperty); }
			set { SetValue(CheckedDisabledTextColorProperty, value); }
		}
		public XamarinColor PressedIconColor {
			get { return (XamarinColor)GetValue(PressedIconColorProperty); }
			set { SetValue(PressedIconColorProperty, value); }
		}
		public XamarinColor DisabledIconColor {
			get { return (XamarinColor)GetValue(DisabledIconColorProperty); }
			set { SetValue(DisabledIconColorProperty, value); }
		}
		protected XamarinColor CheckedIconColor {
			get { return (XamarinColor)GetValue(CheckedIconColorProperty); }
			set { SetValue(CheckedIconColorProperty, value); }
		}
		protected XamarinColor CheckedPressedIconColor {
			get { return (XamarinColor)GetValue(CheckedPressedIconColorProperty); }
			set { SetValue(CheckedPressedIconColorProperty, value); }
		}
		protected XamarinColor CheckedDisabledIconColor {
			get { return (XamarinColor)GetValue(CheckedDisabledIconColorProperty); }
			set { SetValue(CheckedDisabledIconColorProperty, value); }
		}

		public event EventHandler Clicked;
		protected internal event EventHandler<ValueChangingEventArgs<bool>> CheckedChanging;
		protected internal event EventHandler<ValueChangedEventArgs<bool>> CheckedChanged;

		/// <summary>
		/// Changing the flag recomputes the visual state, because the Checked* states are used only
		/// when this is true.
		/// </summary>
		protected bool IsToggleButton {
			get { return isToggleButton; }
			set { SetPropertyHelper.Set(ref isToggleButton, value, UpdateCoreProperties); }
		}
		bool ScaleAnimationEnabled => !(PressedScale == 1.0);

		/// <summary>
		/// The event-args objects are created on first use and reused on every raise; the raise
		/// methods clear them afterwards.
		/// </summary>
		ValueChangedEventArgs<bool> CheckedChangedEventArgs => checkedChangedEventArgs ?? (checkedChangedEventArgs = new ValueChangedEventArgs<bool>());
		ValueChangingEventArgs<bool> CheckedChangingEventArgs => checkedChangingEventArgs ?? (checkedChangingEventArgs = new ValueChangingEventArgs<bool>());

		protected override Appearance CreateActualAppearance() => new Appearance(this);

		public DXButtonBase() { }

		/// <summary>
		/// Creates all four connectors before the rest of construction, so the property callbacks
		/// and getters above find them. The command connector turns IsEnabled on or off from the
		/// command's CanExecute. The group connector, when its own IsChecked changes, writes that
		/// value back into the bindable IsChecked.
		/// </summary>
		protected override void OnBeforeCtor() {
			base.OnBeforeCtor();
			visualStateConnector = new DXVisualStateConnector<ButtonState>(ButtonState.Normal, ChangeVisualState, StopVisualStateChanging);
			commandConnector = new DXCommandConnector(() => IsEnabled = CommandConnector.CanExecute);
			themeConnector = new DXThemeConnector(OnThemeChanged);
			// GlobalGroupScope is an abstract member read here during base construction, so a
			// derived override must not depend on fields set by the derived constructor.
			toggleGroupConnector = new ToggleButtonGroupConnector(this, GlobalGroupScope, () => SetIsChecked(toggleGroupConnector.IsChecked));
			Tap += OnTap;
			TapPressed += OnTapPressed;
			TapReleased += OnTapReleased;
		}
		/// <summary>
		/// Left empty, so the Default* colors of Appearance stay null unless a derived class sets
		/// them; a null resolved color then becomes Transparent in ChangeVisualState.
		/// </summary>
		protected override void UpdateAppearanceDefaultValues() { }

		/// <summary>
		/// IsPressed is set true and then false so that each change goes through OnIsPressedChanged
		/// and the pressed look flashes even when no separate press and release arrived.
		/// </summary>
		protected virtual void OnTap(object sender, DXTapEventArgs e) {
			IsPressed = true;
			IsPressed = false;
			// Toggle path: a veto from RaiseCheckedChanging keeps IsChecked and skips the command,
			// but Clicked is still raised. Example: a checked button in a group with
			// AllowUncheckInGroup false gives nv false, CanUncheck false and a cancel, so it stays
			// checked and no command runs.
			if(IsToggleButton) {
				var ov = IsChecked;
				var nv = !ov;
				var cancel = !RaiseCheckedChanging(ov, nv);
				if(!cancel) SetIsChecked(nv);
				RaiseClicked();
				// The command gets the new checked value, read after SetIsChecked has applied it.
				if(!cancel) CommandConnector.Execute(IsChecked, true);
			} else {
				RaiseClicked();
				CommandConnector.Execute(null, true);
			}
		}
		protected virtual void OnTapPressed(object sender, DXTapEventArgs e) {
			IsPressed = true;
		}
		protected virtual void OnTapReleased(object sender, DXTapEventArgs e) {
			IsPressed = false;
		}
		/// <summary>
		/// Pressed is not allowed here, so the state shows checked or normal right away. The new
		/// value is then pushed into the group connector. If that changes the connector's value, it
		/// broadcasts a toggle message and writes the same value back through SetIsChecked. An
		/// equal value does not fire the bindable callback again, so the loop ends there.
		/// </summary>
		protected virtual void OnIsCheckedChanged(bool ov, bool nv) {
			UpdateState(false, true, true);
			RaiseCheckedChanged(ov, nv);
			ToggleGroupConnector.IsChecked = nv;
		}
		/// <summary>
		/// Only here and in UpdateCoreProperties is the pressed state allowed. The running
		/// animation is not stopped first, so the next transition starts from wherever the current
		/// one has reached.
		/// </summary>
		protected virtual void OnIsPressedChanged(bool ov, bool nv) {
			UpdateState(true, true, false);
		}

		protected internal sealed override bool UserInteractionEnabled => true;
		/// <summary>
		/// Pressed is not allowed, so disabling while held goes straight to Disabled or
		/// CheckedDisabled.
		/// </summary>
		protected override void OnIsEnabledChanged() {
			UpdateState(false, true, true);
		}
		/// <summary>
		/// Used by every color property and by IsToggleButton. It jumps to the new state's values
		/// without animation after stopping any running transition.
		/// </summary>
		protected override void UpdateCoreProperties() {
			base.UpdateCoreProperties();
			UpdateState(true, false, true);
		}

		/// <summary>
		/// Group messages are subscribed only once the control is loaded. Initialize ignores
		/// repeated calls, so loading again does not register twice. The initial state is then
		/// applied without animation.
		/// </summary>
		protected override void OnLoaded(object sender, EventArgs e) {
			base.OnLoaded(sender, e);
			ToggleGroupConnector.Initialize();
			UpdateState(false, false, true);
		}

		/// <summary>
		/// Aborts a running state transition so it does not keep writing to an unloaded control.
		/// </summary>
		protected override void OnUnloaded(object sender, EventArgs e) {
			StopVisualStateChanging();
		}

		/// <summary>
		/// Priority order: pressed (only when enabled and allowPressedState is true), then enabled,
		/// then disabled. The Checked* variants apply only when IsChecked and IsToggleButton are
		/// both true. Example: enabled, pressed, IsChecked true, not a toggle button gives Pressed;
		/// disabled and checked toggle gives CheckedDisabled whatever IsPressed is.
		/// </summary>
		void UpdateState(bool allowPressedState, bool useAnimation, bool stop = false) {
			if(stop) VisualStateConnector.Stop();
			var state = IsEnabled && allowPressedState && IsPressed ? IsChecked && IsToggleButton ? ButtonState.CheckedPressed : ButtonState.Pressed
				: IsEnabled ? IsChecked && IsToggleButton ? ButtonState.Checked : ButtonState.Normal
				: IsChecked && IsToggleButton ? ButtonState.CheckedDisabled : ButtonState.Disabled;
			VisualStateConnector.SetState(state, useAnimation);
		}

		/// <summary>
		/// The start values are the current core values. The targets come from the Get* methods,
		/// which read VisualStateConnector.State rather than nv. They return the target only if the
		/// connector already holds nv when it calls this. Null colors on either side become
		/// Transparent, so interpolation always has two colors.
		/// </summary>
		async Task ChangeVisualState(ButtonState ov, ButtonState nv, bool useAnimation) {
			var startBackground = CoreBackground;
			var toBackground = GetActualBackground();
			var startBackgroundColor = startBackground.Color ?? XamarinColors.Transparent;
			var toBackgroundColor = toBackground.Color ?? XamarinColors.Transparent;
			var startBorder = CoreBorderColor ?? XamarinColors.Transparent;
			var toBorder = GetActualBorderColor() ?? XamarinColors.Transparent;
			var startText = ContentConnector.TextColor ?? XamarinColors.Transparent;
			var toText = GetActualTextColor() ?? XamarinColors.Transparent;
			var startIcon = IconConnector.IconColor ?? XamarinColors.Transparent;
			var toIcon = GetActualIconColor() ?? XamarinColors.Transparent;
			var fromScale = CoreContentScale;
			var toScale = GetActualScale();
			// Before load, or with a zero or negative duration, values jump even when animation
			// was requested.
			var isAnimationAvailable = IsLoaded && AnimationDuration > TimeSpan.Zero;
			if(!useAnimation || !isAnimationAvailable) {
				CoreBackground = toBackground;
				CoreBorderColor = toBorder;
				ContentConnector.TextColor = toText;
				IconConnector.IconColor = toIcon;
				CoreContentScale = toScale;
				return;
			}
			// A brush cannot be interpolated, so if either end is a brush the target background is
			// set at once and only the other values animate.
			if(startBackground.IsBrush || toBackground.IsBrush) CoreBackground = toBackground;
			// The animation name matches the one StopVisualStateChanging aborts. Frames are 16 ms
			// apart, and the length is the duration in whole milliseconds; the default 120 ms
			// gives about 7 or 8 frames.
			await DXVisualStateConnector.Animate(this, nameof(ButtonState), x => {
				if(!startBackground.IsBrush && !toBackground.IsBrush)
					CoreBackground = new DXBrushConnector.ColorOrBrush(DXVisualStateConnector.Interpolate(startBackgroundColor, toBackgroundColor, x), null);
				CoreBorderColor = DXVisualStateConnector.Interpolate(startBorder, toBorder, x);
				ContentConnector.TextColor = DXVisualStateConnector.Interpolate(startText, toText, x);
				IconConnector.IconColor = DXVisualStateConnector.Interpolate(startIcon, toIcon, x);
				CoreContentScale = DXVisualStateConnector.Interpolate(fromScale, toScale, x);
			}, 16u, (uint)AnimationDuration.TotalMilliseconds, null);
		}
		/// <summary>
		/// Cancels any transition started by ChangeVisualState, which uses the same name.
		/// </summary>
		void StopVisualStateChanging() {
			this.AbortAnimation(nameof(ButtonState));
		}
		/// <summary>
		/// The six visual states picked by UpdateState; each Get* method below maps every one of
		/// them to a value.
		/// </summary>
		enum ButtonState {
			Normal,
			Disabled,
			Pressed,
			Checked,
			CheckedPressed,
			CheckedDisabled
		}

        /// <summary>
        /// Used only for checked changes that come from inside the control (taps and group
        /// unchecks), not for values set by callers.
        /// </summary>
        void SetIsChecked(bool value) {
			Internal.MauiReflection.Element.SetValueFromRenderer(this, IsCheckedProperty, value);
		}
		/// <summary>
		/// Resolved through Appearance, so an explicit owner color wins over the matching default.
		/// A value outside the six states throws.
		/// </summary>
		Microsoft.Maui.Graphics.Color GetActualTextColor() {
			switch(VisualStateConnector.State) {
				case ButtonState.Normal: return ActualAppearance.TextColor;
				case ButtonState.Disabled: return ActualAppearance.DisabledTextColor;
				case ButtonState.Pressed: return ActualAppearance.PressedTextColor;
				case ButtonState.Checked: return ActualAppearance.CheckedTextColor;
				case ButtonState.CheckedPressed: return ActualAppearance.CheckedPressedTextColor;
				case ButtonState.CheckedDisabled: return ActualAppearance.CheckedDisabledTextColor;
				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// A brush background is returned unchanged in every state, so the state background colors
		/// apply only to plain-color backgrounds.
		/// </summary>
		DXBrushConnector.ColorOrBrush GetActualBackground() {
			var b = BackgroundColorOrBrush;
			if(b.IsBrush) return BackgroundColorOrBrush;
			XamarinColor c;
			switch(VisualStateConnector.State) {
				case ButtonState.Normal: c = ActualAppearance.BackgroundColor; break;
				case ButtonState.Disabled: c = ActualAppearance.DisabledBackgroundColor; break;
				case ButtonState.Pressed: c = ActualAppearance.PressedBackgroundColor; break;
				case ButtonState.Checked: c = ActualAppearance.CheckedBackgroundColor; break;
				case ButtonState.CheckedPressed: c = ActualAppearance.CheckedPressedBackgroundColor; break;
				case ButtonState.CheckedDisabled: c = ActualAppearance.CheckedDisabledBackgroundColor; break;
				default: throw new NotImplementedException();
			}
			return new DXBrushConnector.ColorOrBrush(c, null);
		}
		XamarinColor GetActualBorderColor() {
			switch(VisualStateConnector.State) {
				case ButtonState.Normal: return ActualAppearance.BorderColor;
				case ButtonState.Disabled: return ActualAppearance.DisabledBorderColor;
				case ButtonState.Pressed: return ActualAppearance.PressedBorderColor;
				case ButtonState.Checked: return ActualAppearance.CheckedBorderColor;
				case ButtonState.CheckedPressed: return ActualAppearance.CheckedPressedBorderColor;
				case ButtonState.CheckedDisabled: return ActualAppearance.CheckedDisabledBorderColor;
				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// Only the two pressed states scale content. Every other state returns to full size, so
		/// releasing animates back to 1.
		/// </summary>
		double GetActualScale() {
			switch(VisualStateConnector.State) {
				case ButtonState.Normal: return 1d;
				case ButtonState.Disabled: return 1d;
				case ButtonState.Pressed: return PressedScale;
				case ButtonState.Checked: return 1d;
				case ButtonState.CheckedPressed: return PressedScale;
				case ButtonState.CheckedDisabled: return 1d;
				default: throw new NotImplementedException();
			}
		}
		XamarinColor GetActualIconColor() {
			switch(VisualStateConnector.State) {
				case ButtonState.Normal: return ActualAppearance.IconColor;
				case ButtonState.Disabled: return ActualAppearance.DisabledIconColor;
				case ButtonState.Pressed: return ActualAppearance.PressedIconColor;
				case ButtonState.Checked: return ActualAppearance.CheckedIconColor;
				case ButtonState.CheckedPressed: return ActualAppearance.CheckedPressedIconColor;
				case ButtonState.CheckedDisabled: return ActualAppearance.CheckedDisabledIconColor;
				default: throw new NotImplementedException();
			}
		}
		protected internal virtual void RaiseClicked() { Clicked?.Invoke(this, EventArgs.Empty); }
		/// <summary>
		/// The group rule is checked first: an uncheck that CanUncheck forbids is refused before
		/// any handler runs. Otherwise handlers may set Cancel. The shared args are cleared in
		/// finally so they hold no old values even if a handler throws.
		/// </summary>
		protected internal virtual bool RaiseCheckedChanging(bool ov, bool nv) {
			if(!nv && !ToggleGroupConnector.CanUncheck) return false;
			if(CheckedChanging == null) return true;
			try {
				CheckedChangingEventArgs.Set(ov, nv);
				CheckedChanging(this, CheckedChangingEventArgs);
				return !CheckedChangingEventArgs.Cancel;
			} finally {
				CheckedChangingEventArgs.Clear();
			}
		}
		/// <summary>
		/// Reuses the cached args and clears them after the handlers return.
		/// </summary>
		protected internal virtual void RaiseCheckedChanged(bool ov, bool nv) {
			if(CheckedChanged != null) {
				CheckedChangedEventArgs.Set(ov, nv);
				CheckedChanged(this, CheckedChangedEventArgs);
				CheckedChangedEventArgs.Clear();
			}
		}
		#endregion

		/// <summary>
		/// Toggle messages are ignored between buttons whose GlobalGroupScope differs, even if
		/// their group names match.
		/// </summary>
		protected abstract string GlobalGroupScope { get; }

		/// <summary>
		/// Each resolved color is the owner's explicit property value, or the matching Default*
		/// value when that is null.
		/// </summary>
		protected class Appearance : DXContentPresenter.Appearance {
			protected DXButtonBase Owner => (DXButtonBase)base.Owner;
			/// <summary>
			/// Content is centered both ways by default.
			/// </summary>
			public Appearance(DXButtonBase owner) : base(owner) {
				DefaultHorizontalContentAlignment = LayoutAlignment.Center;
				DefaultVerticalContentAlignment = LayoutAlignment.Center;
			}
			public XamarinColor DefaultPressedBackgroundColor { get; set; }
			public XamarinColor DefaultDisabledBackgroundColor { get; set; }
			public XamarinColor DefaultCheckedBackgroundColor { get; set; }
			public XamarinColor DefaultCheckedPressedBackgroundColor { get; set; }
			public XamarinColor DefaultCheckedDisabledBackgroundColor { get; set; }
			public XamarinColor DefaultPressedBorderColor { get; set; }
			public XamarinColor DefaultDisabledBorderColor { get; set; }
			public XamarinColor DefaultCheckedBorderColor { get; set; }
			public XamarinColor DefaultCheckedPressedBorderColor { get; set; }
			public XamarinColor DefaultCheckedDisabledBorderColor { get; set; }
			public XamarinColor DefaultPressedTextColor { get; set; }
			public XamarinColor DefaultDisabledTextColor { get; set; }
			public XamarinColor DefaultCheckedTextColor { get; set; }
			public XamarinColor DefaultCheckedPressedTextColor { get; set; }
			public XamarinColor DefaultCheckedDisabledTextColor { get; set; }
			public XamarinColor DefaultPressedIconColor { get; set; }
			public XamarinColor DefaultDisabledIconColor { get; set; }
			public XamarinColor DefaultCheckedIconColor { get; set; }
			public XamarinColor DefaultCheckedPressedIconColor { get; set; }
			public XamarinColor DefaultCheckedDisabledIconColor { get; set; }

			public XamarinColor PressedBackgroundColor { get { return Owner.PressedBackgroundColor ?? DefaultPressedBackgroundColor; } }
			public XamarinColor DisabledBackgroundColor { get { return Owner.DisabledBackgroundColor ?? DefaultDisabledBackgroundColor; } }
			public XamarinColor CheckedBackgroundColor { get { return Owner.CheckedBackgroundColor ?? DefaultCheckedBackgroundColor; } }
			public XamarinColor CheckedPressedBackgroundColor { get { return Owner.CheckedPressedBackgroundColor ?? DefaultCheckedPressedBackgroundColor; } }
			public XamarinColor CheckedDisabledBackgroundColor { get { return Owner.CheckedDisabledBackgroundColor ?? DefaultCheckedDisabledBackgroundColor; } }
			public XamarinColor PressedBorderColor { get { return Owner.PressedBorderColor ?? DefaultPressedBorderColor; } }
			public XamarinColor DisabledBorderColor { get { return Owner.DisabledBorderColor ?? DefaultDisabledBorderColor; } }
			public XamarinColor CheckedBorderColor { get { return Owner.CheckedBorderColor ?? DefaultCheckedBorderColor; } }
			public XamarinColor CheckedPressedBorderColor { get { return Owner.CheckedPressedBorderColor ?? DefaultCheckedPressedBorderColor; } }
			public XamarinColor CheckedDisabledBorderColor { get { return Owner.CheckedDisabledBorderColor ?? DefaultCheckedDisabledBorderColor; } }
			public XamarinColor PressedTextColor { get { return Owner.PressedTextColor ?? DefaultPressedTextColor; } }
			public XamarinColor DisabledTextColor { get { return Owner.DisabledTextColor ?? DefaultDisabledTextColor; } }
			public XamarinColor CheckedTextColor { get { return Owner.CheckedTextColor ?? DefaultCheckedTextColor; } }
			public XamarinColor CheckedPressedTextColor { get { return Owner.CheckedPressedTextColor ?? DefaultCheckedPressedTextColor; } }
			public XamarinColor CheckedDisabledTextColor { get { return Owner.CheckedDisabledTextColor ?? DefaultCheckedDisabledTextColor; } }
			public XamarinColor PressedIconColor { get { return Owner.PressedIconColor ?? DefaultPressedIconColor; } }
			public XamarinColor DisabledIconColor { get { return Owner.DisabledIconColor ?? DefaultDisabledIconColor; } }
			public XamarinColor CheckedIconColor { get { return Owner.CheckedIconColor ?? DefaultCheckedIconColor; } }
			public XamarinColor CheckedPressedIconColor { get { return Owner.CheckedPressedIconColor ?? DefaultCheckedPressedIconColor; } }
			public XamarinColor CheckedDisabledIconColor { get { return Owner.CheckedDisabledIconColor ?? DefaultCheckedDisabledIconColor; } }
		}

		private bool isToggleButton;
		private ValueChangedEventArgs<bool>? checkedChangedEventArgs;
		private ValueChangingEventArgs<bool>? checkedChangingEventArgs;
		DXCommandConnector? commandConnector;
		DXVisualStateConnector<ButtonState>? visualStateConnector;
		DXThemeConnector? themeConnector;
		ToggleButtonGroupConnector? toggleGroupConnector;

		/// <summary>
		/// Keeps its own copy of the checked flag for one button. It broadcasts through Messenger
		/// when the button becomes checked and, on receiving such a message from a matching peer,
		/// unchecks itself and reports back through the callback.
		/// </summary>
		internal class ToggleButtonGroupConnector {
			public static readonly BindableProperty IsGroupScopeProperty;

			static readonly BPRegistrar<ToggleButtonGroupConnector> registrar = new BPRegistrar<ToggleButtonGroupConnector>();

			static ToggleButtonGroupConnector() {
				// An attached property whose default is computed for each object by
				// GetIsGroupScopeDefaultValue rather than fixed.
				IsGroupScopeProperty = registrar.CreateAttachedWithDefaultValueFactory<BindableObject, bool>(nameof(GetIsGroupScope), GetIsGroupScopeDefaultValue);
			}

			public static bool GetIsGroupScope(BindableObject x) { return (bool)x.GetValue(IsGroupScopeProperty); }
			public static void SetIsGroupScope(BindableObject x, bool value) { x.SetValue(IsGroupScopeProperty, value); }

			/// <summary>
			/// Pages and ContentViews mark a group boundary unless IsGroupScope is set otherwise;
			/// any other element needs it set explicitly.
			/// </summary>
			static bool GetIsGroupScopeDefaultValue(BindableObject x) => x is Page || x is ContentView;

			bool isChecked;
			/// <summary>
			/// The change action sends the toggle message and then calls the owner's callback.
			/// </summary>
			public bool IsChecked { get { return isChecked; } set { SetPropertyHelper.Set(ref isChecked, value, OnIsCheckedChanged); } }
			public string? GroupName { get; set; }
			public bool AllowUncheckInGroup { get; set; }
			/// <summary>
			/// Ungrouped buttons can always uncheck; a grouped one can only if AllowUncheckInGroup
			/// is true. Example: GroupName "A" with AllowUncheckInGroup false gives false.
			/// </summary>
			public bool CanUncheck => string.IsNullOrEmpty(GroupName) || AllowUncheckInGroup;

			readonly Element owner;
			readonly string globalGroupScope;
			readonly System.Action onIsCheckedChanged;
			bool isSubscribedToggleMessages;

			public ToggleButtonGroupConnector(Element owner, string globalGroupScope, System.Action onIsCheckedChanged) {
				this.owner = owner;
				this.globalGroupScope = globalGroupScope;
				this.onIsCheckedChanged = onIsCheckedChanged;
			}

			/// <summary>
			/// Called from the owner's OnLoaded; before that, no toggle messages are received.
			/// </summary>
			public void Initialize() {
				SubscribeToggleMessages();
			}

			/// <summary>
			/// The message goes out before the owner is told, so peers uncheck first.
			/// </summary>
			void OnIsCheckedChanged() {
				SendToggleMessage();
				onIsCheckedChanged();
			}

			void SubscribeToggleMessages() {
				if(isSubscribedToggleMessages) return;
				Messenger.Default.Register<ToggleMessage>(this, OnToggleMessage);
				isSubscribedToggleMessages = true;
			}
			/// <summary>
			/// Only checking broadcasts: unchecking, or having no group name, sends nothing.
			/// </summary>
			void SendToggleMessage() {
				if(string.IsNullOrEmpty(GroupName)) return;
				if(IsChecked) {
					var scope = GetVisualScope();
					Messenger.Default.Send(new ToggleMessage(this, scope));
				}
			}

			/// <summary>
			/// Ignores its own messages and messages from a different global scope or group name.
			/// The visual scopes are then compared by reference. Two buttons with no group-scope
			/// ancestor both get null and so still count as the same group.
			/// </summary>
			void OnToggleMessage(ToggleMessage message) {
				if(string.IsNullOrEmpty(GroupName) || message.Sender == this || message.Sender.globalGroupScope != globalGroupScope || message.Sender.GroupName != GroupName) return;
				var scope = GetVisualScope();
				if(message.Scope != scope) return;
				// Reads the sender's current flag when the message is handled, not when it was
				// sent.
				if(message.Sender.IsChecked) IsChecked = false;
			}
			/// <summary>
			/// The nearest element among LayoutHelper.GetParents results whose IsGroupScope is
			/// true, or null when none is found.
			/// </summary>
			Element GetVisualScope() => LayoutHelper.GetParents(owner, null, true).OfType<Element>().FirstOrDefault(x => GetIsGroupScope(x));
			/// <summary>
			/// Carries the sending connector and the visual scope it had when sending.
			/// </summary>
			class ToggleMessage {
				public ToggleButtonGroupConnector Sender { get; }
				public Element Scope { get; }
				public ToggleMessage(ToggleButtonGroupConnector sender, Element scope) { Sender = sender; Scope = scope; }
			}
		}
	}
}
