using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// Placeholder so the app builds; the page's behaviour is still to be written.
/// </summary>
public class SupportPageViewModel : NotifyingViewModel
{
    public SupportPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }
}
