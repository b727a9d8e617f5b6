using CommunityToolkit.Maui.Views;
using VelroDex.PopupViews;
using VelroDex.ViewModels;

namespace VelroDex.Views;

public partial class CylindersOverview : ContentPage
{
    readonly OverviewDetails _overviewDetails;

    public CylindersOverview(CylindersOverviewViewModel viewModel, OverviewDetails overviewDetails)
    {
        // Set before InitializeComponent, so the XAML bindings resolve against the view model.
        BindingContext = viewModel;
        InitializeComponent();
        _overviewDetails = overviewDetails;
    }

    /// <summary>
    /// The help icon explains the three levels that the counts use.
    /// </summary>
    void OnHelp(object sender, EventArgs e)
    {
        this.ShowPopup(_overviewDetails);
    }
}
