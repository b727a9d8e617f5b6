using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// Placeholder so the app builds; the page's behaviour is still to be written.
/// </summary>
public class CylinderUsageHistoryViewModel : NotifyingViewModel
{
    public CylinderUsageHistoryViewModel(INavigationService navigationService) : base(navigationService)
    {
    }
}
