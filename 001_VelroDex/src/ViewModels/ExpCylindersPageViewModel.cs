using System.Windows.Input;
using IntegraLibrary.Models;
using VelroDex.Interfaces;
using VelroDex.Services;

namespace VelroDex.ViewModels;

/// <summary>
/// The Cylinders tab: lists the cylinders the scan finds. Appearing clears the activity indicator,
/// so back and home work again, and starts the scan; disappearing stops it.
/// </summary>
public class ExpCylindersPageViewModel : NotifyingViewModel
{
    readonly IIntegraService _integraService;

    public ExpCylindersPageViewModel(INavigationService navigationService, IIntegraService integraService) : base(navigationService)
    {
        _integraService = integraService;
        AppearingCommand = new Command(OnAppearing);
        DisappearingCommand = new Command(_integraService.StopScan);
    }

    public TrulyObservableCollection<IntegraModuleCoreInformation> Cylinders => _integraService.Cylinders;

    public ICommand AppearingCommand { get; }
    public ICommand DisappearingCommand { get; }

    void OnAppearing()
    {
        UnSetActivityIndicator();
        _integraService.StartScan();
    }
}
