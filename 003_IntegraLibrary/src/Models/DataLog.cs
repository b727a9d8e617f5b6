/*
 * Groups a device command, its result, three log blocks and several counters under one service
 * UUID. DataLogItems flattens the blocks into one list, and DataLogItem turns each device-clock
 * time into real time by adding an offset in seconds.
 */
namespace IntegraLibrary.Models;

[BTService("151870fa-1e68-4f32-b8c5-fb6f45f088be")]
public class DataLog
{
    public DataLog()
    {
        LogBlock1 = new LogBlock([]);
        LogBlock2 = new LogBlock([]);
        LogBlock3 = new LogBlock([]);
    }

    [BTCharacteristic("0000caf0-0000-1000-8000-00805f9b34fb")]
    public double DeviceCommand { get; set; }

    [BTCharacteristic("0000caf1-0000-1000-8000-00805f9b34fb")]
    public int DeviceCommandResult { get; set; }

    [BTCharacteristic("0000caf2-0000-1000-8000-00805f9b34fb")]
    public LogBlock LogBlock1 { get; set; }

    [BTCharacteristic("0000caf3-0000-1000-8000-00805f9b34fb")]
    public LogBlock LogBlock2 { get; set; }

    [BTCharacteristic("0000caf4-0000-1000-8000-00805f9b34fb")]
    public LogBlock LogBlock3 { get; set; }

    [BTCharacteristic("0000caf5-0000-1000-8000-00805f9b34fb")]
    public int LogBlockId { get; set; }

    [BTCharacteristic("0000caf6-0000-1000-8000-00805f9b34fb")]
    public int FillCount { get; set; }

    [BTCharacteristic("0000caf7-0000-1000-8000-00805f9b34fb")]
    public int SecurityAnswer { get; set; }

    [BTCharacteristic("0000caf8-0000-1000-8000-00805f9b34fb")]
    public int SecurityKey { get; set; }

    [BTCharacteristic("0000caf9-0000-1000-8000-00805f9b34fb")]
    public int SecurityQuestion { get; set; }

    /// <summary>
    /// Entries come out in block order 1, 2, 3, each block keeping its own order, and entries
    /// without a device-clock time are dropped. Offset is not copied, so every item starts with
    /// LogDateRealTime equal to its device-clock time.
    /// </summary>
    public List<DataLogItem> DataLogItems()
    {
        var collection = new List<DataLogItem>();

        static bool CylinderTimePopulated(LogEntry i) => i.LogDateCylinderTime.HasValue;

        static DataLogItem DataLogSelector(LogEntry i) => new()
        {
            LogDateCylinderTime = i.LogDateCylinderTime,
            Percentage = i.Percentage
        };

        collection.AddRange(LogBlock1.LogEntryItems.Where(CylinderTimePopulated)
                                                   .Select(DataLogSelector));
        collection.AddRange(LogBlock2.LogEntryItems.Where(CylinderTimePopulated)
                                                   .Select(DataLogSelector));
        collection.AddRange(LogBlock3.LogEntryItems.Where(CylinderTimePopulated)
                                                   .Select(DataLogSelector));

        return collection;
    }
}

public class DataLogItem
{
    public double Offset { get; set; }

    /// <summary>
    /// Returns null when the device-clock time is missing; otherwise it shifts that time by Offset
    /// seconds, so 10:00:00 with an Offset of 120 gives 10:02:00.
    /// </summary>
    public DateTime? LogDateRealTime
    {
        get
        {
            var dateTime = LogDateCylinderTime;
            if (dateTime is null)
                return null;

            return dateTime.Value.AddSeconds(Offset);
        }
    }

    public DateTime? LogDateCylinderTime { get; set; }

    public int Percentage { get; set; }
}
