/*
 * Page that receives its view model by constructor injection, binds to it before loading XAML, and
 * keeps content inside the iOS safe area.
 */
using VelroDex.ViewModels;
using CommunityToolkit.Maui.Behaviors;
using DevExpress.Maui.Charts;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

namespace VelroDex.Views
{
    public partial class CylinderUsageHistory : ContentPage
    {
        public CylinderUsageHistory(CylinderUsageHistoryViewModel viewModel)
        {
            BindingContext = viewModel;
            InitializeComponent();

            // Keeps content clear of the notch and home indicator on iOS; other platforms ignore
            // this setting.
            On<iOS>().SetUseSafeArea(true);
        }
    }
}
