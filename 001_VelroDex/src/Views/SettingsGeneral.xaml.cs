using CommunityToolkit.Maui.Views;
using VelroDex.PopupViews;
using VelroDex.ViewModels;

namespace VelroDex.Views;

public partial class SettingsGeneral : ContentPage
{
    public SettingsGeneral(SettingsGeneralViewModel viewModel)
    {
        // Set before InitializeComponent, so the XAML bindings resolve against the view model.
        BindingContext = viewModel;
        InitializeComponent();
    }

    /// <summary>
    /// The help icon explains what each setting means.
    /// </summary>
    void OnHelp(object sender, EventArgs e)
    {
        this.ShowPopup(new ConfigDetailsPopup());
    }
}
