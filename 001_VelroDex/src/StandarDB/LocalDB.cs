using IntegraLibrary;
using IntegraLibrary.Models;
using Microsoft.EntityFrameworkCore;
using VelroDex.Models;
using VelroDex.SQLite;

namespace VelroDex.StandarDB;

/// <summary>
/// The app's database: an EF Core context over the SQLite file at LiteConnection.DataBasePath,
/// created with its tables on first use.
/// </summary>
public class LocalDB : DbContext
{
    static readonly Lazy<LocalDB> instance = new(() =>
    {
        Directory.CreateDirectory(Path.GetDirectoryName(LiteConnection.DataBasePath));
        var db = new LocalDB();
        db.Database.EnsureCreated();
        return db;
    });

    public static LocalDB Instance => instance.Value;

    public DbSet<BleDevice> BleDevices { get; set; }
    public DbSet<AppGeneralSettings> AppGeneralSettings { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlite($"Data Source={LiteConnection.DataBasePath}");
    }

    /// <summary>
    /// The calculation inputs for a cylinder. Every cylinder uses the general settings (row Id 1);
    /// while that row is missing, the defaults App.xaml lists.
    /// </summary>
    public CalculationSetting GetSettings(Guid deviceId)
    {
        var settings = AppGeneralSettings.FirstOrDefault(s => s.Id == 1) ?? DefaultSettings();
        return new CalculationSetting
        {
            WorkTime = settings.WorkTime,
            DutyCycle = settings.DutyCycle,
            WeldDuration = settings.WeldDuration,
            Mode = settings.Mode,
            FlowRate = settings.FlowRates
        };
    }

    public static AppGeneralSettings DefaultSettings()
    {
        var resources = Application.Current.Resources;
        return new AppGeneralSettings
        {
            Id = 1,
            DefaultGuid = Guid.Parse((string)resources["DefaultGuid"]),
            WorkTime = int.Parse((string)resources["WorkTime"]),
            DutyCycle = int.Parse((string)resources["DutyCycle"]),
            WeldDuration = int.Parse((string)resources["WeldDuration"]),
            Mode = Enum.Parse<ContentCalculation.ContentMode>((string)resources["Mode"]),
            FlowRates = int.Parse((string)resources["FlowRates"]),
            ShowFirmware = bool.Parse((string)resources["ShowFirmware"]),
            LowLevelIndicator = int.Parse((string)resources["LowLevelIndicator"]),
            Country = (string)resources["Country"]
        };
    }
}
