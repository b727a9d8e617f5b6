// Stand-in for Plugin.BLE (Plugin.BLE.Abstractions.Contracts.IDevice): a Bluetooth LE peripheral as
// IntegraModuleData reads it. The radio is a device, so callers hand in their own implementation.
namespace Plugin.BLE.Abstractions.Contracts;

public interface IDevice
{
    Guid Id { get; }
    string Name { get; }
    int Rssi { get; }
    DeviceState State { get; }
}
