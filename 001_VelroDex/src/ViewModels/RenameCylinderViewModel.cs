using System.Windows.Input;
using IntegraLibrary.Models;
using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// Renames the cylinder passed under "SelectedCylinder": the entry starts with its friendly name,
/// and saving hands the entered name to the service and goes back.
/// </summary>
public class RenameCylinderViewModel : NotifyingViewModel, IQueryAttributable
{
    readonly IIntegraService _integraService;
    IntegraModuleCoreInformation _selectedCylinder;
    string _name;

    public RenameCylinderViewModel(INavigationService navigationService, IIntegraService integraService) : base(navigationService)
    {
        _integraService = integraService;
        AppearingCommand = new Command(UnSetActivityIndicator);
        SaveCommand = new Command(async () => await SaveAsync());
    }

    public ICommand AppearingCommand { get; }
    public ICommand SaveCommand { get; }

    public IntegraModuleCoreInformation SelectedCylinder
    {
        get => _selectedCylinder;
        private set => SetProperty(ref _selectedCylinder, value);
    }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (!query.TryGetValue("SelectedCylinder", out var cylinder))
            return;
        SelectedCylinder = (IntegraModuleCoreInformation)cylinder;
        Name = SelectedCylinder.FriendlyName;
    }

    /// <summary>
    /// An empty name is passed on as it is; the cylinder's DisplayName then falls back to its CTN.
    /// </summary>
    async Task SaveAsync()
    {
        await _integraService.RenameCylinderAsync(SelectedCylinder.DeviceId, Name);
        NavigateBackCommand.Execute(null);
    }
}
