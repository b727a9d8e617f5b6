/*
 * Holds cylinder status values for one service UUID, with each property tagged by a characteristic
 * UUID. Assigning DeviceDateTime also records how far the local clock runs ahead of the device
 * clock, in a read-only offset that only that setter changes.
 */
namespace IntegraLibrary.Models;

[BTService("35c4d759-a9c9-4480-8f64-5235227c5cc9")]
public class CylinderInfo
{
    public CylinderInfo()
    {
        DeviceDateTime = new TimeDateByteStruct([]);
        DeviceState = new DeviceState([]);
        LastServiceDate = new TimeDateByteStruct([]);
        NextServiceDate = new TimeDateByteStruct([]);

        CTN = string.Empty;
        DeviceTemperature = 0;
        SensorFreq = 0;
    }

    private TimeDateByteStruct deviceDateTime = new([]);

    [BTCharacteristic("0000cad0-0000-1000-8000-00805f9b34fb")]
    public double AvgFlowRateKgMin { get; set; }

    [BTCharacteristic("0000cad1-0000-1000-8000-00805f9b34fb")]
    public TimeDateByteStruct DeviceDateTime
    {
        get => deviceDateTime;
        set
        {
            deviceDateTime = value;

            // The new value is stored before this check, so it is kept even when the DateTime
            // constructor throws ArgumentOutOfRangeException for an invalid date. A zero month or
            // day leaves the previous offset in place.
            if (value is not null && value.Month is not 0 && value.Day is not 0)
            {
                var currentDateTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
                // The offset is local time minus device time, so a device clock 90 seconds behind
                // gives +90.
                DeviceDateTimeOffsetSeconds = (DateTime.Now - currentDateTime).TotalSeconds;
            }
        }
    }

    [BTCharacteristic("0000cad2-0000-1000-8000-00805f9b34fb")]
    public DeviceState DeviceState { get; set; }

    [BTCharacteristic("0000cad3-0000-1000-8000-00805f9b34fb")]
    public int DeviceTemperature { get; set; }

    [BTCharacteristic("0000cad4-0000-1000-8000-00805f9b34fb")]
    public double FlowRateKgMin { get; set; }

    [BTCharacteristic("0000cad5-0000-1000-8000-00805f9b34fb")]
    public TimeDateByteStruct LastServiceDate { get; set; }

    [BTCharacteristic("0000cad6-0000-1000-8000-00805f9b34fb")]
    public TimeDateByteStruct NextServiceDate { get; set; }

    [BTCharacteristic("0000cad7-0000-1000-8000-00805f9b34fb")]
    public string CTN { get; set; }

    [BTCharacteristic("0000cad8-0000-1000-8000-00805f9b34fb")]
    public int TimeUsed { get; set; }

    [BTCharacteristic("0000cad9-0000-1000-8000-00805f9b34fb")]
    public float SensorFreq { get; set; }

    public double DeviceDateTimeOffsetSeconds { get; private set; }
}
