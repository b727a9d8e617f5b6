/*
 * Tests the cylinder models. It covers decoding an advertised BLE name into a cylinder's fields,
 * working time and content tables from a ContentCalculation, and bit-packed state and firmware
 * words. It also covers the device clock offset, merging three log blocks, and IntegraModuleData
 * reading a live IDevice. Cylinder builds each cylinder from a name, an RSSI of -60 and one fixed
 * set of calculation settings, so the expected hours depend only on the mode.
 */
using System.ComponentModel;
using IntegraLibrary;
using IntegraLibrary.Models;
using Plugin.BLE.Abstractions.Contracts;
using Xunit;
using BleState = Plugin.BLE.Abstractions.DeviceState;
using static IntegraLibrary.Models.ContentCalculation;

namespace IntegraLibrary.Tests;

public class IntegraLibraryTests
{
    /// <summary>
    /// A record is enough to implement IDevice, and a new record stands for the device after a
    /// change.
    /// </summary>
    private sealed record TestDevice(Guid Id, string Name, int Rssi, BleState State) : IDevice;

    private static IntegraModuleCoreInformation Cylinder(string name, ContentMode mode = ContentMode.ECO) =>
        new(Guid.NewGuid(), name, -60, new CalculationSetting { FlowRate = 10, WeldDuration = 30, DutyCycle = 25, WorkTime = 8, Mode = mode });

    // date-time (year little-endian, month, day, h, m, s) then the percentage byte
    private static byte[] Entry(int year, int month, int day, int hour, int percentage) =>
        [(byte)year, (byte)(year >> 8), (byte)month, (byte)day, (byte)hour, 30, 15, (byte)percentage];

    [Theory]
    [InlineData("#&$A21.100085ABC12340Friendly Name", LeakStatus.Leak, "1.100")]
    [InlineData("#&@A085ABC12340Friendly Name", LeakStatus.Unknown, "0.03")]
    public void AdvertisedName_BothLayouts_GiveTheCylinder(string name, LeakStatus leak, string firmware)
    {
        // Both name layouts give the same gas, 85 percent, CTN and display name. Only the first
        // yields its own leak status and firmware; the second reads Unknown and 0.03.
        var cylinder = Cylinder(name);

        Assert.Equal('A', cylinder.GasId);
        Assert.Equal("Ferromaxx® 7", cylinder.GasName);
        Assert.Equal(leak, cylinder.LeakStatus);
        Assert.Equal(firmware, cylinder.FirmwareVersion);
        Assert.Equal(85, cylinder.Percentage);
        Assert.Equal("ABC1234", cylinder.CTN);
        Assert.Equal("Friendly Name", cylinder.DisplayName);
        // An RSSI of -60 reads as signal level 80.
        Assert.Equal(80, cylinder.SignalLevel);
    }

    [Fact]
    public void AdvertisedName_ShortOrEmpty_ChangesNothing_AndOver100ShowsZero()
    {
        var cylinder = Cylinder("#&$B01.100150XYZ78900\0\0");
        // A percentage of 150 shows as 0. With only NUL padding after the fields, the display name
        // reads XYZ7890.
        Assert.Equal(0, cylinder.Percentage);
        Assert.Equal("XYZ7890", cylinder.DisplayName);

        // None of these three updates changes the cylinder: gas B and signal 80 remain, even
        // though each call passes RSSI -95.
        cylinder.Update("#&$C0", -95);
        cylinder.Update("#&$C01.100085ABC1234", -95);
        cylinder.Update(string.Empty, -95);
        Assert.Equal(string.Empty, Cylinder("#&@C085ABC1234").Id);

        Assert.Equal('B', cylinder.GasId);
        Assert.Equal(80, cylinder.SignalLevel);
    }

    [Theory]
    [InlineData(ContentMode.ECO, 12.28, 6.14)]
    [InlineData(ContentMode.STD, 10.2333, 5.1167)]
    public void WorkingTime_GivesRemainingHoursAndDaysForTheMode(ContentMode mode, double hours, double days)
    {
        var workingTime = Cylinder("#&@A100ABC12340", mode).WorkingTime;

        // With the same settings ECO gives more hours than STD, and in both modes the remaining
        // days are half the hours.
        Assert.Equal(hours, workingTime.RemainingHours, 3);
        Assert.Equal(days, workingTime.RemainingDays, 3);
    }

    [Fact]
    public void ContentCalculation_TableAndDailyConsumption()
    {
        var calculation = new ContentCalculation(10, ContentMode.ECO, 30, 25, 8, 50);

        // ApproxContentLitres maps a percentage to litres: 100 gives 9210 and anything over 100
        // gives 0.
        Assert.Equal(1230, calculation.Results.ApproxDailyConsumption);
        Assert.Equal(9210, calculation.ApproxContentLitres(100));
        Assert.Equal(0, calculation.ApproxContentLitres(101));
        // The level label switches from FULL to REPLACE between 6 and 5 percent.
        Assert.Equal("FULL", calculation.GetContentLevelDisplayFromPercentage(6));
        Assert.Equal("REPLACE", calculation.GetContentLevelDisplayFromPercentage(5));
        // ContentData holds one row per listed percentage, with its litres as display text.
        Assert.Equal("8900", calculation.ContentData.Single(c => c.ContentPercentage == 95).DisplayContentLitres);
    }

    [Fact]
    public void SettingsChange_RefreshesWorkingTime()
    {
        var cylinder = Cylinder("#&@A100ABC12340");
        var changed = new List<string>();
        cylinder.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // Doubling FlowRate to 20 raises a WorkingTime change and halves the 12.28 hours to 6.14.
        cylinder.CalculationSetting = new CalculationSetting { FlowRate = 20, WorkTime = 8, DutyCycle = 25 };

        Assert.Contains(nameof(cylinder.WorkingTime), changed);
        Assert.Equal(6.14, cylinder.WorkingTime.RemainingHours, 3);
    }

    [Fact]
    public void DeviceStateAndFirmware_DecodeTheirBytes()
    {
        // This packs six fields at bit offsets 0, 5, 12, 21, 23 and 30. The tuple expects them
        // back in that order, and Asleep, whose bit is left clear, reads 0.
        uint value = 5u | (85u << 5) | (100u << 12) | (1u << 21) | (1u << 23) | (1u << 30);
        var state = new DeviceState(BitConverter.GetBytes(value));
        // The low bits carry commit 7, and the values at offsets 23 and 16 print as 2.05.
        var firmware = new FirmwareVersion(BitConverter.GetBytes(7u | (5u << 16) | (2u << 23) | (1u << 28)));

        Assert.Equal((5, 85, 100, 1, 1, 1, 0), (state.GasTypeID, state.PercentFull, state.BatteryLevel, state.Leaked, state.ValveOpen, state.SensorPresent, state.Asleep));
        Assert.Equal("2.05", firmware.ToString());
        Assert.Equal(7, firmware.SVNCommit);
        // Empty byte arrays decode to zeros.
        Assert.Equal("0.00", new FirmwareVersion([]).ToString());
        Assert.Equal(0, new DeviceState([]).PercentFull);
    }

    [Fact]
    public void DeviceDateTime_SetsOffset_AndUnsetDateKeepsIt()
    {
        var device = DateTime.Now.AddSeconds(-30);
        var info = new CylinderInfo();

        info.DeviceDateTime = new TimeDateByteStruct([(byte)device.Year, (byte)(device.Year >> 8), (byte)device.Month, (byte)device.Day, (byte)device.Hour, (byte)device.Minute, (byte)device.Second]);
        // An unset date after a set one keeps the earlier offset of about 30 seconds, while
        // DeviceDateTime itself reads year 0. The range allows for the time the test takes.
        info.DeviceDateTime = new TimeDateByteStruct([]);

        Assert.InRange(info.DeviceDateTimeOffsetSeconds, 29, 32);
        Assert.Equal(0, info.DeviceDateTime.Year);
    }

    [Fact]
    public void DataLog_MergesThreeBlocksInOrder_DroppingUnsetDates()
    {
        // Each entry is 8 bytes. Block 2 starts with an all-zero date, and block 3 ends with 3
        // bytes, too few for an entry.
        var log = new DataLog
        {
            LogBlock1 = new LogBlock([.. Entry(2021, 1, 5, 10, 90), .. Entry(2021, 1, 6, 10, 80)]),
            LogBlock2 = new LogBlock([.. Entry(0, 0, 0, 0, 0), .. Entry(2021, 1, 7, 10, 70)]),
            LogBlock3 = new LogBlock([.. Entry(2021, 1, 8, 10, 60), 1, 2, 3]),
        };

        var items = log.DataLogItems();

        // The merge keeps block order and drops the zero-date entry. Minutes and seconds come from
        // Entry's fixed 30 and 15.
        Assert.Equal([90, 80, 70, 60], items.Select(i => i.Percentage));
        Assert.Equal(new DateTime(2021, 1, 7, 10, 30, 15), items[2].LogDateCylinderTime);
        // The dropped entry is still in LogBlock2; only the merged list leaves it out.
        Assert.Equal(2, log.LogBlock2.LogEntryItems.Count);
    }

    [Fact]
    public void ModuleData_ReadsTheDeviceLive()
    {
        var id = Guid.NewGuid();
        var data = new IntegraModuleData(new TestDevice(id, "#&$A", -70, BleState.Connected));
        var changed = new List<string>();
        data.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        Assert.True(data.IsConnected);
        // GenericProfile.DeviceName takes the device's name.
        Assert.Equal((-70, "#&$A", id, "#&$A"), (data.Rssi, data.Name, data.DeviceId, data.GenericProfile.DeviceName));

        data.Device = new TestDevice(id, "other", -80, BleState.Disconnected);

        Assert.False(data.IsConnected);
        // Swapping Device raises IsConnected, Rssi, Name and then Device, in that order.
        Assert.Equal([nameof(data.IsConnected), nameof(data.Rssi), nameof(data.Name), nameof(data.Device)], changed);

        var none = new IntegraModuleData(null);
        // A null device reads as disconnected, with RSSI 0 and an empty name.
        Assert.Equal((false, 0, string.Empty), (none.IsConnected, none.Rssi, none.Name));
    }
}
