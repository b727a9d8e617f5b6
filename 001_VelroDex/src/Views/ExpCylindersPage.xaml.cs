using CommunityToolkit.Maui.Views;
using IntegraLibrary.Models;
using VelroDex.Interfaces;
using VelroDex.PopupViews;
using VelroDex.ViewModels;

namespace VelroDex.Views;

public partial class ExpCylindersPage : ContentPage
{
    readonly INavigationService _navigationService;
    readonly DetailsInfoPopup _detailsInfoPopup;

    public ExpCylindersPage(ExpCylindersPageViewModel viewModel, INavigationService navigationService, DetailsInfoPopup detailsInfoPopup)
    {
        // Set before InitializeComponent, so the XAML bindings resolve against the view model.
        BindingContext = viewModel;
        InitializeComponent();
        _navigationService = navigationService;
        _detailsInfoPopup = detailsInfoPopup;
    }

    /// <summary>
    /// A tapped cylinder opens its details popup; the selection is cleared so the same cylinder can
    /// be tapped again.
    /// </summary>
    void OnCylinderSelected(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.FirstOrDefault() is not IntegraModuleCoreInformation cylinder)
            return;
        cylinderList.SelectedItem = null;
        this.ShowPopup(new CylinderDetailsPopup(cylinder, _navigationService));
    }

    void OnInfo(object sender, EventArgs e)
    {
        this.ShowPopup(_detailsInfoPopup);
    }
}
