/*
 * Decodes a version from the first four bytes, read in machine byte order; fewer than four bytes
 * throw, and null or empty data leaves 0. Major 2 with minor 5 prints "2.05".
 */
namespace IntegraLibrary.Models;

public class FirmwareVersion
{
    public FirmwareVersion(byte[] data)
    {
        if (data is not null && data.Length > 0)
        {
            var value = BitConverter.ToUInt32(data, 0);

            SVNCommit = (int)(value & 0x1F);        //  Bit 0 - 4
            MinorRev = (int)((value >> 16) & 0x1F); //  Bit 16 - 20
            MajorRev = (int)((value >> 23) & 0x1F); //  Bit 23 - 27
        }
    }

    public float SVNCommit { get; }
    public float MinorRev { get; }
    public float MajorRev { get; }

    public override string ToString() => $"{MajorRev}.{MinorRev:00}";
}
