namespace VelroDex.Models;

/// <summary>
/// One cylinder seen by a scan; the cylinders of one scan share a ScanGroupId.
/// </summary>
public class BleDevice
{
    public int Id { get; set; }
    public string CTN { get; set; }
    public Guid DeviceGUID { get; set; }
    public string DeviceName { get; set; }
    public string FriendlyName { get; set; }
    public int Percentage { get; set; }
    public string GasName { get; set; }
    public DateTime LogDate { get; set; }
    public int ScanGroupId { get; set; }
}
