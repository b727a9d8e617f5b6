using VelroDex.ViewModels;

namespace VelroDex.Views;

/// <summary>
/// Placeholder so the app builds; the page's content is still to be written.
/// </summary>
public partial class RenameCylinder : ContentPage
{
    public RenameCylinder(RenameCylinderViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
