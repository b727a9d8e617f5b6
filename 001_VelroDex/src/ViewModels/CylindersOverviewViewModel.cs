/*
 * Reads the service's cylinder list only when the appearing command runs, so the counts stay as
 * they were until the page appears again. Each count is set through SetProperty, so its bound
 * label refreshes. The lower bound is the same constant ThresholdColorConverter colours by, so the
 * low count matches the red shown elsewhere.
 */
using System.Windows.Input;
using VelroDex.Converters;
using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// Counts the scanned cylinders each time the page appears, with the bounds OverviewDetails gives:
/// full from 95%, in use from 15% to 94%, low or empty below 15%.
/// </summary>
public class CylindersOverviewViewModel : NotifyingViewModel
{
    readonly IIntegraService _integraService;
    int _total;
    int _full;
    int _inUse;
    int _lowEmpty;

    public CylindersOverviewViewModel(INavigationService navigationService, IIntegraService integraService) : base(navigationService)
    {
        _integraService = integraService;
        AppearingCommand = new Command(OnAppearing);
    }

    public ICommand AppearingCommand { get; }

    public int Total { get => _total; private set => SetProperty(ref _total, value); }
    public int Full { get => _full; private set => SetProperty(ref _full, value); }
    public int InUse { get => _inUse; private set => SetProperty(ref _inUse, value); }
    public int LowEmpty { get => _lowEmpty; private set => SetProperty(ref _lowEmpty, value); }

    void OnAppearing()
    {
        UnSetActivityIndicator();
        var cylinders = _integraService.Cylinders;
        Total = cylinders.Count;
        Full = cylinders.Count(c => c.Percentage >= 95);
        // Worked example: a cylinder at 15% or at 94% counts as in use, one at 14% as low or
        // empty, and one at 95% as full.
        InUse = cylinders.Count(c => c.Percentage >= ThresholdColorConverter.WarningLevel && c.Percentage < 95);
        LowEmpty = cylinders.Count(c => c.Percentage < ThresholdColorConverter.WarningLevel);
    }
}
