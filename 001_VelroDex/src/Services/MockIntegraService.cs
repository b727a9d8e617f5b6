/*
 * Stands in for a device service by fabricating cylinders in memory instead of scanning, writing
 * one database row per cylinder and building a fixed data log for each. The Cylinders collection
 * is the shared state: StartScan fills it, and GetCylinder, RenameCylinderAsync and
 * PopulateDataLog all search it by DeviceId. Every database row written by one instance carries
 * the same scan group id, taken once when the instance is built. The async methods finish
 * synchronously and return completed tasks.
 */
using VelroDex.Interfaces;
using VelroDex.Models;
using CommunityToolkit.Maui.Core.Extensions;
using IntegraLibrary;
using IntegraLibrary.Models;
using Microsoft.Maui.Devices.Sensors;
using PropertyChanged;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace VelroDex.Services;
public class MockIntegraService : IIntegraService, INotifyPropertyChanged
{
    /// <summary>
    /// Every lookup by DeviceId searches this collection, so a cylinder must be added here before
    /// its data log can be built.
    /// </summary>
    public TrulyObservableCollection<IntegraModuleCoreInformation> Cylinders { get; } = new TrulyObservableCollection<IntegraModuleCoreInformation>();
    public ObservableCollection<IntegraModuleData> CylinderData { get; } = new ObservableCollection<IntegraModuleData>();
    /// <summary>
    /// Fixed for the life of the instance, so rows from every StartScan call on this instance share
    /// one group.
    /// </summary>
    private readonly int scanGroupId;
    public MockIntegraService()
    {
        // An empty table makes the first group 1; with existing groups up to 3, this instance
        // writes group 4.
        var max = App.DB.BleDevices.Max(x => (int?)x.ScanGroupId) ?? 0;
        scanGroupId = max + 1;
    }
    /// <summary>
    /// Returns the first cylinder with a matching id, or null when none matches.
    /// </summary>
    public IntegraModuleCoreInformation GetCylinder(Guid deviceId)
    {
        return Cylinders.FirstOrDefault(c => c.DeviceId == deviceId);
    }
    /// <summary>
    /// Completes at once; no cylinder or connection state changes.
    /// </summary>
    public Task DisconnectCylinder(Guid deviceId)
    {
        return Task.FromResult(deviceId);
    }
    /// <summary>
    /// Always reports true, so no Bluetooth-off path is taken while this service is in use.
    /// </summary>
    public bool IsBluetoothEnabled => true;

    public event EventHandler<bool> IsConnectedState;
    public event EventHandler<bool> IsScanningState;
    public event EventHandler<string> ProgressState;
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Builds the log synchronously and returns an already completed task; the cylinder must
    /// already be in Cylinders.
    /// </summary>
    public Task GetCylinderDataAsync(Guid deviceId)
    {
        PopulateDataLog(deviceId);
        return Task.FromResult(deviceId);
    }
    /// <summary>
    /// The cylinder is removed and re-added around the rename, so it ends up last in Cylinders; an
    /// unknown id changes nothing.
    /// </summary>
    public Task RenameCylinderAsync(Guid deviceId, string name)
    {
        var cylinder = Cylinders.FirstOrDefault(c => c.DeviceId == deviceId);
        if (cylinder != null)
        {
            Cylinders.Remove(cylinder);
            cylinder.FriendlyName = name;
            Cylinders.Add(cylinder);
        }
        return Task.FromResult(name);
    }
    public void StartScan()
    {
        // Once any cylinder exists, later calls return without adding cylinders, writing rows or
        // raising IsScanningState.
        if (Cylinders.Any())
            return;

        var random = new Random();
        char randomizedGasType = 'A';
        // Next(0, 3) excludes 3, so the value is 0, 1 or 2.
        int randomizedConnectionType = random.Next(0, 3);
        // The value is 1 to 98, padded to three digits, so 7 becomes "007".
        string randomizedPressure = random.Next(1, 99).ToString("000");
        string randomizedManufactureDate = "1.100";
        string randomizedSerialNumber = "ABC1234";
        string randomizedDisplayGasName = "Friendly Name";
        // The name joins a fixed prefix, the gas code, connection type, date text, pressure,
        // serial number, a literal 0 and the display name, in that order.
        string mockAdvertisedName = $"#&${randomizedGasType}{randomizedConnectionType}{randomizedManufactureDate}{randomizedPressure}{randomizedSerialNumber}0{randomizedDisplayGasName}";
        var guid = Guid.NewGuid();
        var settings = App.DB.GetSettings(guid);
        IntegraModuleCoreInformation integra = new(guid, mockAdvertisedName, 99, settings);

        randomizedGasType = 'B';
        randomizedConnectionType = random.Next(0, 3);
        randomizedPressure = random.Next(1, 99).ToString("000");
        randomizedSerialNumber = "XYZ7890";
        randomizedDisplayGasName = "Second Friendly Name";
        string secondMockAdvertisedName = $"#&${randomizedGasType}{randomizedConnectionType}{randomizedManufactureDate}{randomizedPressure}{randomizedSerialNumber}0{randomizedDisplayGasName}";
        var guid2 = Guid.NewGuid();
        var settings2 = App.DB.GetSettings(guid2);
        IntegraModuleCoreInformation secondIntegra = new(guid2, secondMockAdvertisedName, 99, settings2);

        randomizedGasType = 'B';
        //unused randomizedConnectionType
        randomizedPressure = random.Next(1, 99).ToString("000");
        randomizedSerialNumber = "XYZ7890";
        randomizedDisplayGasName = "Another Friendly Name";
        // Unlike the first two names, this one uses a different prefix and leaves out the
        // connection type and date parts; it reuses the second cylinder's serial number.
        string thirdMockAdvertisedName = $"#&@{randomizedGasType}{randomizedPressure}{randomizedSerialNumber}0{randomizedDisplayGasName}";
        var guid3 = Guid.NewGuid();
        var settings3 = App.DB.GetSettings(guid3);
        IntegraModuleCoreInformation thirdIntegra = new(guid3, thirdMockAdvertisedName, 99, settings3);

        // Each cylinder is added before PopulateDataLog, which looks it up in Cylinders and needs
        // it present.
        Cylinders.Add(integra);
        PopulateDataLog(integra.DeviceId);
        Cylinders.Add(secondIntegra);
        PopulateDataLog(secondIntegra.DeviceId);
        Cylinders.Add(thirdIntegra);
        PopulateDataLog(thirdIntegra.DeviceId);

        // Each call saves on its own, so three separate saves happen here.
        AddDBRecord(integra);
        AddDBRecord(secondIntegra);
        AddDBRecord(thirdIntegra);

        // Adds 100 more random cylinders, for 103 in all.
        for (int i = 0; i < 100; i++)
        {
            var gases = IntegraUtils.GasLookup.Select(g => g.Item1);
            // The index runs from 0 to Count minus 1, so any gas code in GasLookup can be picked.
            randomizedGasType = gases.ElementAt(random.Next(0, gases.Count()));
            randomizedConnectionType = random.Next(0, 3);
            randomizedPressure = random.Next(1, 99).ToString("000");
            randomizedManufactureDate = "1.100";
            // Serial digits are 1000 to 9998, so serials can repeat across the 100 cylinders.
            randomizedSerialNumber = $"ABC{random.Next(1000, 9999)}";
            // Here the variable holds the whole advertised name, which ends at the 0 with no
            // display text after it.
            randomizedDisplayGasName = $"#&${randomizedGasType}{randomizedConnectionType}{randomizedManufactureDate}{randomizedPressure}{randomizedSerialNumber}0";
            var guidX = Guid.NewGuid();
            var settingsX = App.DB.GetSettings(guidX);
            IntegraModuleCoreInformation integraX = new(guidX, randomizedDisplayGasName, 99, settingsX);
            Cylinders.Add(integraX);
            PopulateDataLog(integraX.DeviceId);
            AddDBRecord(integraX);
        }

        // Raised only after all cylinders and rows are in place; the null-conditional call skips
        // it when no one has subscribed.
        IsScanningState?.Invoke(this, false);
    }

    /// <summary>
    /// DeviceName and FriendlyName both take the cylinder's FriendlyName, and SaveChanges runs once
    /// per record.
    /// </summary>
    private void AddDBRecord(IntegraModuleCoreInformation integra)
    {
        var record = new BleDevice()
        {
            CTN = integra.CTN,
            DeviceGUID = integra.DeviceId,
            DeviceName = integra.FriendlyName,
            FriendlyName = integra.FriendlyName,
            Percentage = integra.Percentage,
            GasName = integra.GasName,
            LogDate = DateTime.UtcNow,
            ScanGroupId = scanGroupId
        };
        App.DB.BleDevices.Add(record);
        App.DB.SaveChanges();
    }

    /// <summary>
    /// StartScan finishes synchronously, so there is nothing to stop.
    /// </summary>
    public void StopScan()
    {
        //NO-OP
    }
    public void PopulateDataLog(Guid deviceId)
    {
        var cylinder = Cylinders.FirstOrDefault(c => c.DeviceId == deviceId);

        // The log is built only while empty, so repeated calls never add duplicate entries.
        if (cylinder!.DataLogItems.Count < 1)
        {
            // Sixteen entries step down from 100 to 25 in fives.
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-22T02:59:00"), Percentage = 100 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-23T02:59:00"), Percentage = 95 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-24T02:59:00"), Percentage = 90 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-29T02:59:00"), Percentage = 85 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-29T03:59:00"), Percentage = 80 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-29T04:59:00"), Percentage = 75 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-29T08:59:00"), Percentage = 70 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-29T12:59:00"), Percentage = 65 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-30T04:59:00"), Percentage = 60 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2020-12-30T10:59:00"), Percentage = 55 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-01T04:59:00"), Percentage = 50 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-02T06:59:00"), Percentage = 45 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-03T06:59:00"), Percentage = 40 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-04T02:59:00"), Percentage = 35 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-05T02:59:00"), Percentage = 30 });
            cylinder.DataLogItems.Add(new DataLogItem() { LogDateCylinderTime = DateTime.Parse("2021-01-06T02:59:00"), Percentage = 25 });
        }

        // Clears the loading flag even when the log was already filled.
        cylinder!.IsLoadingData = false;
    }

    /// <summary>
    /// Returns the first entry with a matching id from CylinderData, or the default value when none
    /// matches.
    /// </summary>
    public IntegraModuleData GetIntegraData(Guid deviceId)
    {
        return CylinderData.FirstOrDefault(i => i.DeviceId == deviceId);
    }
}
