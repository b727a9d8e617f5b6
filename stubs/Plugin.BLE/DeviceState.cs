// Stand-in for Plugin.BLE (Plugin.BLE.Abstractions.DeviceState): the connection state of a BLE device.
namespace Plugin.BLE.Abstractions;

public enum DeviceState
{
    Disconnected,
    Connected
}
