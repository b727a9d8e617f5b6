// Shows what IntegraLibrary does: advertised-name parsing, remaining time (ECO and STD), device-state
// and firmware decoding, the data log merge and module data over a BLE device.
// Usage: dotnet run --project examples/IntegraLibrary.Example -- ['advertised name' ...] [--state HEX] [--firmware HEX]
// (single quotes keep the shell from reading the $ in a name such as '#&$A21.100085ABC12340Friendly Name')
using IntegraLibrary;
using IntegraLibrary.Models;
using Plugin.BLE.Abstractions.Contracts;
using BleState = Plugin.BLE.Abstractions.DeviceState;

var names = new List<string>();
var stateHex = "A54A8660";
var firmwareHex = "07000501";
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--state" && i + 1 < args.Length) stateHex = args[++i];
    else if (args[i] == "--firmware" && i + 1 < args.Length) firmwareHex = args[++i];
    else names.Add(args[i]);
}
if (names.Count == 0)
    names.AddRange(["#&$A21.100085ABC12340Friendly Name", "#&@B042XYZ78900Another Friendly Name"]);

// The app's default settings (App.xaml): 8 h work time, 15 % duty cycle, 10 s welds, 15 l/min.
var settings = new CalculationSetting { WorkTime = 8, DutyCycle = 15, WeldDuration = 10, FlowRate = 15 };

Console.WriteLine("== Advertised names and remaining time");
foreach (var name in names)
{
    var cylinder = new IntegraModuleCoreInformation(Guid.NewGuid(), name, -65, settings);
    if (string.IsNullOrEmpty(cylinder.Id))
    {
        Console.WriteLine($"'{name}': shorter than its layout's fields, not parsed");
        continue;
    }
    Console.WriteLine($"'{name}': gas {cylinder.GasId} ({cylinder.GasName}), leak {cylinder.LeakStatus}, firmware {cylinder.FirmwareVersion}, " +
                      $"{cylinder.Percentage} %, CTN {cylinder.CTN}, name '{cylinder.FriendlyName}', signal {cylinder.SignalLevel} %");
    foreach (var mode in Enum.GetValues<ContentCalculation.ContentMode>())
    {
        cylinder.CalculationSetting = new CalculationSetting { WorkTime = settings.WorkTime, DutyCycle = settings.DutyCycle, WeldDuration = settings.WeldDuration, FlowRate = settings.FlowRate, Mode = mode };
        var time = cylinder.WorkingTime;
        Console.WriteLine($"  {mode}: {time.RemainingHours:0.0} h arc time, {time.RemainingDays:0.0} working days");
    }
}

Console.WriteLine("== Device state and firmware");
Decode("state", stateHex, bytes => new DeviceState(bytes));
Decode("firmware", firmwareHex, bytes => new FirmwareVersion(bytes));

Console.WriteLine("== Data log from three blocks");
var log = new DataLog
{
    LogBlock1 = new LogBlock(Convert.FromHexString("E507010C081E0064" + "E507010D081E005A")),
    LogBlock2 = new LogBlock(Convert.FromHexString("0000000000000000" + "E507010E081E0050")),
    LogBlock3 = new LogBlock(Convert.FromHexString("E507010F081E0046")),
};
foreach (var item in log.DataLogItems())
    Console.WriteLine($"  {item.LogDateCylinderTime:yyyy-MM-dd HH:mm:ss}  {item.Percentage} %");

Console.WriteLine("== Module data over a BLE device");
var module = new IntegraModuleData(new SampleDevice(Guid.NewGuid(), names[0], -58, BleState.Connected));
Console.WriteLine($"connected {module.IsConnected}, rssi {module.Rssi}, name '{module.Name}'");

// Both values are 4 bytes; other input is reported, not decoded.
static void Decode(string label, string hex, Func<byte[], object> decode)
{
    try
    {
        Console.WriteLine($"{label} {hex}: {decode(Convert.FromHexString(hex))}");
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
    {
        Console.WriteLine($"{label} {hex}: not decoded, 4 bytes (8 hex digits) needed");
    }
}

// The Bluetooth radio is a device: this sample stands in for a peripheral the scanner found.
record SampleDevice(Guid Id, string Name, int Rssi, BleState State) : IDevice;
