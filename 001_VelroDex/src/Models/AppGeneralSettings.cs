using IntegraLibrary.Models;

namespace VelroDex.Models;

/// <summary>
/// The general settings, kept in one row (Id 1); App.xaml lists their defaults under the same names.
/// </summary>
public class AppGeneralSettings
{
    public int Id { get; set; }
    public Guid DefaultGuid { get; set; }
    public int WorkTime { get; set; }
    public int DutyCycle { get; set; }
    public int WeldDuration { get; set; }
    public ContentCalculation.ContentMode Mode { get; set; }
    public int FlowRates { get; set; }
    public bool ShowFirmware { get; set; }
    public int LowLevelIndicator { get; set; }
    public string Country { get; set; }
}
