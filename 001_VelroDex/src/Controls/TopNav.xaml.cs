/*
 * Code-behind for a navigation bar view that exposes a back command, a refresh command, a
 * refresh-display flag and a title as bindable properties. The XAML markup can bind to these
 * properties. Each wrapper property reads its value from the bindable property store. Each setter
 * returns early when the new value equals the current one. Otherwise it stores the value and
 * raises a change notification for the caller's member name.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace VelroDex.Controls;
    
public partial class TopNav : ContentView
{
    public TopNav()
    {
        // Builds the view from its XAML markup.
        InitializeComponent();
    }

    public static readonly BindableProperty NavigateBackCommandProperty =
        BindableProperty.Create(nameof(NavigateBackCommand), typeof(ICommand), typeof(TopNav));

    public ICommand NavigateBackCommand
    {
        get => (ICommand)GetValue(NavigateBackCommandProperty);
        set
        {
            // The static object.Equals accepts null on either side, so assigning null while the
            // command is already null does nothing.
            if (Equals(NavigateBackCommand, value))
            {
                return;
            }
            SetValue(NavigateBackCommandProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty RefreshCommandProperty =
    BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(TopNav));

    public ICommand RefreshCommand
    {
        get => (ICommand)GetValue(RefreshCommandProperty);
        set
        {
            if (Equals(RefreshCommand, value))
            {
                return;
            }
            SetValue(RefreshCommandProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Forwards to the base implementation without adding any behaviour.
    /// </summary>
    protected override void OnPropertyChanged(string? propertyName = null) 
    {
        base.OnPropertyChanged(propertyName);
    }

    public static readonly BindableProperty DisplayRefreshProperty =
        BindableProperty.Create(nameof(DisplayRefresh), typeof(bool), typeof(TopNav), false);

    public bool DisplayRefresh
    {
        get => (bool)GetValue(DisplayRefreshProperty);
        set
        {
            if (DisplayRefresh == value)
            {
                return;
            }
            SetValue(DisplayRefreshProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty NavTitleProperty =
        BindableProperty.Create(nameof(NavTitle), typeof(string), typeof(TopNav), string.Empty);

    public string NavTitle
    {
        get => (string)GetValue(NavTitleProperty);
        set
        {
            // Ordinal comparison is case-sensitive, so changing "Home" to "home" counts as a
            // change and is stored.
            if (string.Equals(NavTitle, value, StringComparison.Ordinal))
            {
                return;
            }
            SetValue(NavTitleProperty, value);
            OnPropertyChanged();
        }
    }
}
