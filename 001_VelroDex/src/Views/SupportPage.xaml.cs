/*
 * Shows the support page with an injected view model as its binding context, and keeps its content
 * inside the iOS safe area.
 */
using VelroDex.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Graphics;

namespace VelroDex.Views
{
    public partial class SupportPage : ContentPage
    {
        public SupportPage(SupportPageViewModel viewModel)
        {
            // Set before InitializeComponent so that the XAML-created elements inherit this
            // context as they are added.
            BindingContext = viewModel;
            InitializeComponent();
            On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }
    }
} 
