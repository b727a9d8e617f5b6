/*
 * Holds the DeviceName and Apperance strings for one service UUID; the constructor starts both as
 * empty strings rather than null.
 */
namespace IntegraLibrary.Models;

[BTService("00001800-0000-1000-8000-00805f9b34fb")]
public class GenericProfile
{
    public GenericProfile()
    {
        DeviceName = string.Empty;
        Apperance = string.Empty;
    }

    [BTCharacteristic("00002a00-0000-1000-8000-00805f9b34fb")]
    public string DeviceName { get; set; }

    [BTCharacteristic("00002a01-0000-1000-8000-00805f9b34fb")]
    public string Apperance { get; set; }
}
