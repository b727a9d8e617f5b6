using System.Windows.Input;
using IntegraLibrary.Models;
using Microsoft.EntityFrameworkCore;
using VelroDex.Interfaces;
using VelroDex.Models;
using VelroDex.StandarDB;

namespace VelroDex.ViewModels;

/// <summary>
/// The general settings row (Id 1), created with the defaults App.xaml lists when missing. The page
/// edits a copy; saving writes it to the row and hands every listed cylinder the new calculation
/// settings, so its remaining time follows them.
/// </summary>
public class SettingsGeneralViewModel : NotifyingViewModel
{
    readonly IIntegraService _integraService;
    AppGeneralSettings _settings;

    public SettingsGeneralViewModel(INavigationService navigationService, IIntegraService integraService) : base(navigationService)
    {
        _integraService = integraService;
        AppearingCommand = new Command(OnAppearing);
        SaveCommand = new Command(Save);
    }

    public ICommand AppearingCommand { get; }
    public ICommand SaveCommand { get; }

    public List<int> FlowRates { get; } = new ContentCalculation().FlowRates;
    public ContentCalculation.ContentMode[] Modes { get; } = Enum.GetValues<ContentCalculation.ContentMode>();

    public AppGeneralSettings Settings
    {
        get => _settings;
        private set => SetProperty(ref _settings, value);
    }

    void OnAppearing()
    {
        UnSetActivityIndicator();
        if (App.DB.AppGeneralSettings.Find(1) == null)
        {
            App.DB.AppGeneralSettings.Add(LocalDB.DefaultSettings());
            App.DB.SaveChanges();
        }
        Settings = App.DB.AppGeneralSettings.AsNoTracking().Single(s => s.Id == 1);
    }

    void Save()
    {
        App.DB.Entry(App.DB.AppGeneralSettings.Find(1)).CurrentValues.SetValues(Settings);
        App.DB.SaveChanges();
        foreach (var cylinder in _integraService.Cylinders)
            cylinder.CalculationSetting = App.DB.GetSettings(cylinder.DeviceId);
    }
}
