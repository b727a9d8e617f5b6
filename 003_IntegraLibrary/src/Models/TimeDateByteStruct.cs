namespace IntegraLibrary.Models;

/// <summary>
/// Decodes the Bluetooth date-time layout: year as two bytes little-endian, then month, day,
/// hours, minutes and seconds, one byte each. Null or empty data leaves every field 0.
/// </summary>
public class TimeDateByteStruct
{
    public const int Length = 7;

    public TimeDateByteStruct(byte[] data)
    {
        // Fewer than 7 bytes throws; extra bytes are ignored.
        if (data is not null && data.Length > 0)
        {
            Year = data[0] | (data[1] << 8);
            Month = data[2];
            Day = data[3];
            Hour = data[4];
            Minute = data[5];
            Second = data[6];
        }
    }

    public int Year { get; }
    public int Month { get; }
    public int Day { get; }
    public int Hour { get; }
    public int Minute { get; }
    public int Second { get; }

    // The debug page shows a date as this text.
    public override string ToString() => $"{Year:0000}-{Month:00}-{Day:00} {Hour:00}:{Minute:00}:{Second:00}";
}
