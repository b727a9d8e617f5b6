using System.Windows.Input;
using IntegraLibrary.Models;
using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// The module data of the cylinder passed under "SelectedCylinder", as the service holds it; null,
/// and every cell empty, while the service holds none for that device.
/// </summary>
public class DebugPageViewModel : NotifyingViewModel, IQueryAttributable
{
    readonly IIntegraService _integraService;
    IntegraModuleData _integraModuleData;

    public DebugPageViewModel(INavigationService navigationService, IIntegraService integraService) : base(navigationService)
    {
        _integraService = integraService;
        AppearingCommand = new Command(UnSetActivityIndicator);
    }

    public ICommand AppearingCommand { get; }

    public IntegraModuleData IntegraModuleData
    {
        get => _integraModuleData;
        private set => SetProperty(ref _integraModuleData, value);
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.TryGetValue("SelectedCylinder", out var cylinder))
            IntegraModuleData = _integraService.GetIntegraData(((IntegraModuleCoreInformation)cylinder).DeviceId);
    }
}
