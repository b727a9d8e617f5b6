using VelroDex.ViewModels;

namespace VelroDex.Views;

public partial class RenameCylinder : ContentPage
{
    public RenameCylinder(RenameCylinderViewModel viewModel)
    {
        // Set before InitializeComponent, so the XAML bindings resolve against the view model.
        BindingContext = viewModel;
        InitializeComponent();
    }
}
