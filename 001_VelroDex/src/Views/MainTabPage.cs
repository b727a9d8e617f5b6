using VelroDex.ViewModels;

namespace VelroDex.Views;

/// <summary>
/// Registered by MauiProgram and routed by AppShell; nothing says what it shows.
/// </summary>
public partial class MainTabPage : ContentPage
{
    public MainTabPage(MainTabPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
