namespace IntegraLibrary.Models;

/// <summary>
/// One log block characteristic: a run of entries, each a date-time (see TimeDateByteStruct)
/// followed by one percentage byte. A trailing part entry is ignored.
/// </summary>
public class LogBlock
{
    public LogBlock(byte[] data)
    {
        var items = new List<LogEntry>();
        for (int i = 0; i + LogEntry.Length <= data.Length; i += LogEntry.Length)
        {
            items.Add(new LogEntry(data[i..(i + LogEntry.Length)]));
        }

        LogEntryItems = items;
    }

    public IReadOnlyList<LogEntry> LogEntryItems { get; }

    // The debug page shows a block as this text.
    public override string ToString() => string.Join("; ", LogEntryItems);
}

/// <summary>
/// One log point as the cylinder recorded it.
/// </summary>
public class LogEntry
{
    public const int Length = TimeDateByteStruct.Length + 1;

    public LogEntry(byte[] data)
    {
        // An unset date (Month or Day 0) leaves the cylinder time null.
        var time = new TimeDateByteStruct(data);
        LogDateCylinderTime = time.Month is 0 || time.Day is 0 ? null : new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        Percentage = data[TimeDateByteStruct.Length];
    }

    public DateTime? LogDateCylinderTime { get; }

    public int Percentage { get; }

    public override string ToString() => $"{LogDateCylinderTime:yyyy-MM-dd HH:mm:ss} {Percentage}%";
}
