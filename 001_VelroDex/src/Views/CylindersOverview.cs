using VelroDex.ViewModels;

namespace VelroDex.Views;

/// <summary>
/// Placeholder so the app builds; the page's content is still to be written.
/// </summary>
public partial class CylindersOverview : ContentPage
{
    public CylindersOverview(CylindersOverviewViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
