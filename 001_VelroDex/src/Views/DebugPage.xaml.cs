/*
 * Code-behind for a MAUI page that binds the view model it is given, builds its XAML and keeps iOS
 * content within the safe area.
 */
namespace VelroDex.Views;

using VelroDex.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

public partial class DebugPage : ContentPage
{
	public DebugPage(DebugPageViewModel viewModel)
	{
		// Set before InitializeComponent so the XAML bindings resolve against the view model as
		// soon as the elements are created.
		BindingContext = viewModel;

		InitializeComponent();

		On<iOS>().SetUseSafeArea(true);
	}
}
