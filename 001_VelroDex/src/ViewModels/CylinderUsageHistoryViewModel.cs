using System.Globalization;
using System.Text;
using System.Windows.Input;
using IntegraLibrary.Models;
using VelroDex.il8n;
using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// The history chart of the cylinder passed under "SelectedCylinder": one point per data log entry,
/// its real time against its percentage as a fraction (the axis shows 0 to 1 as a percentage).
/// </summary>
public class CylinderUsageHistoryViewModel : NotifyingViewModel, IQueryAttributable
{
    IntegraModuleCoreInformation _selectedCylinder;
    List<HistoryPoint> _dataSource = new();

    public CylinderUsageHistoryViewModel(INavigationService navigationService) : base(navigationService)
    {
        AppearingCommand = new Command(UnSetActivityIndicator);
        EmailHistoryCommand = new Command(async () => await EmailHistoryAsync());
    }

    public ICommand AppearingCommand { get; }
    public ICommand EmailHistoryCommand { get; }

    public IntegraModuleCoreInformation SelectedCylinder
    {
        get => _selectedCylinder;
        private set
        {
            _selectedCylinder = value;
            DataSource = value.DataLogItems.Where(i => i.LogDateRealTime.HasValue)
                                           .Select(i => new HistoryPoint(i.LogDateRealTime.Value, i.Percentage / 100d))
                                           .OrderBy(p => p.Argument)
                                           .ToList();
            OnPropertyChanged();
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged(nameof(LastDataUpdate));
        }
    }

    public string DisplayName => SelectedCylinder?.DisplayName;

    /// <summary>
    /// The time of the newest log entry; empty while the log holds none.
    /// </summary>
    public string LastDataUpdate => DataSource.Count > 0 ? DataSource[^1].Argument.ToString("g", CultureInfo.CurrentCulture) : string.Empty;

    public string DateTimeFormat => CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

    public List<HistoryPoint> DataSource
    {
        get => _dataSource;
        private set => SetProperty(ref _dataSource, value);
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.TryGetValue("SelectedCylinder", out var cylinder))
            SelectedCylinder = (IntegraModuleCoreInformation)cylinder;
    }

    /// <summary>
    /// The e-mail lists the chart's points, one line each: time and percentage.
    /// </summary>
    Task EmailHistoryAsync()
    {
        var body = new StringBuilder();
        foreach (var point in DataSource)
            body.AppendLine($"{point.Argument.ToString("g", CultureInfo.CurrentCulture)}  {point.Value:0%}");

        return Email.Default.ComposeAsync(new EmailMessage
        {
            Subject = $"{new TranslateExtension().TranslateString("HistoryTitle")}: {DisplayName} ({SelectedCylinder.CTN})",
            Body = body.ToString()
        });
    }
}

/// <summary>
/// One chart point, under the ArgumentDataMember and ValueDataMember names the XAML gives.
/// </summary>
public record HistoryPoint(DateTime Argument, double Value);
