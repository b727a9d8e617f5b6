/*
 * Static helpers for the device models: a gas table keyed by one character, checks and clean-up
 * for device strings, lenient parsing, and a banded level-to-percentage mapping. GetBitsBetween
 * and GetIntFromBitString work as a pair: the first copies a run of 0/1 entries into a string, and
 * the second reads that string back with its first character as the least significant bit.
 */
namespace IntegraLibrary;

using System.Globalization;

using IntegraLibrary.Models;

using static CalculationSetting;
using static IntegraLibrary.Models.ContentCalculation;

public static class IntegraUtils
{
    /// <summary>
    /// Identifiers mix upper case, lower case and one digit, and they are matched case-sensitively,
    /// so 'c' and 'C' select different rows. sortValue runs from 1 to 52 in table order.
    /// </summary>
    public static readonly List<(char startIdentifier, int sortValue, string gasName)> GasLookup =
    [
        ('C', 1, "Ferromaxx® Plus"),
        ('A', 2, "Ferromaxx® 7"),
        ('B', 3, "Ferromaxx® 15"),
        ('G', 4, "Inomaxx® Plus"),
        ('F', 5, "Inomaxx® 2"),
        ('H', 6, "Inomaxx® TIG"),
        ('I', 7, "Alumaxx® Plus"),
        ('O', 8, "Ferrolinx® U"),
        ('P', 9, "Ferrolinx® C"),
        ('Q', 10, "Inolinx® MAG"),
        ('R', 11, "Inolinx® TIG"),
        ('S', 12, "Alulinx®"),
        ('D', 13, "Argon Tech"),
        ('T', 14, "I3ArHe5"),
        ('U', 15, "I3ArHe25"),
        ('V', 16, "I3ArHe30"),
        ('W', 17, "I3ArHe50"),
        ('X', 18, "I3HeAr25"),
        ('Y', 19, "M11ArCH3/1"),
        ('Z', 20, "M12ArC2"),
        ('a', 21, "M12ArC2.5"),
        ('b', 22, "M12ArC5"),
        ('c', 23, "M12ArHeC35/2"),
        ('d', 24, "M12HeArC23.5/1.5"),
        ('e', 25, "M13ArO1"),
        ('f', 26, "M13ArO2"),
        ('g', 27, "M14ArCO5/2"),
        ('J', 28, "M20ArC8"),
        ('h', 29, "M20ArC12"),
        ('K', 30, "M20ArC15"),
        ('L', 31, "M21ArC18"),
        ('M', 32, "M21ArC20"),
        ('i', 33, "M22ArO4"),
        ('j', 34, "M22ArO5"),
        ('k', 35, "M22ArO6"),
        ('l', 36, "M22ArO8"),
        ('m', 37, "M23ArCO5/5"),
        ('n', 38, "M24ArCO6/2.5"),
        ('o', 39, "M24ArCO7/2"),
        ('p', 40, "M24ArCO7/2.5"),
        ('q', 41, "M24ArCO7/3"),
        ('r', 42, "M24ArCO12/3"),
        ('s', 43, "M24ArCO15/2"),
        ('t', 44, "M24ArCO15/3"),
        ('N', 45, "M26ArCO20/2"),
        ('u', 46, "M31ArC50"),
        ('v', 47, "N5NH5"),
        ('w', 48, "N5NH10"),
        ('x', 49, "R1ArH2"),
        ('y', 50, "R1ArH5"),
        ('z', 51, "R1ArH10"),
        ('0', 52, "R1ArH7.5"),
    ];

    /// <summary>
    /// Returns true only for a non-empty name of at least 11 characters that starts with one of the
    /// two prefixes; a 10-character name with a correct prefix still fails.
    /// </summary>
    internal static bool IsValidAPIdentifier(string deviceName)
    {
        if (!string.IsNullOrEmpty(deviceName) && (deviceName.StartsWith("#&@", StringComparison.InvariantCultureIgnoreCase) || deviceName.StartsWith("#&$", StringComparison.InvariantCultureIgnoreCase)) && deviceName.Length >= 11)
            return true;

        return false;
    }

    /// <summary>
    /// Keeps the text before the first NUL character. A string without NUL comes back whole, and a
    /// leading NUL gives an empty string.
    /// </summary>
    internal static string FormatCTN(string CTN) => CTN.Split('\0')[0];

    /// <summary>
    /// For an unknown identifier, FirstOrDefault yields the default tuple, so this returns null and
    /// GetSortValue returns 0.
    /// </summary>
    internal static string GetGasName(char gasId)
    {
        var match = GasLookup.FirstOrDefault(g => g.startIdentifier == gasId);
        return match.gasName;
    }

    internal static int GetSortValue(char gasId)
    {
        var match = GasLookup.FirstOrDefault(g => g.startIdentifier == gasId);
        return match.sortValue;
    }

    /// <summary>
    /// Null or empty input throws. Text that is not a float in the invariant culture returns null:
    /// "1.5" parses, but "1,5" does not, because NumberStyles.Float allows no thousands separator.
    /// </summary>
    internal static float? SafeParse(string input)
    {
        if (string.IsNullOrEmpty(input))
            throw new ArgumentNullException(nameof(input));

        if (float.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            return result;

        return null;
    }

    /// <summary>
    /// Only the exact strings "0", "1" and "2" map to a known status; padded text such as " 1"
    /// falls through to Unknown.
    /// </summary>
    internal static LeakStatus ParseLeakStatus(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return LeakStatus.Unknown;

        return value switch
        {
            "0" => LeakStatus.TestNotRun,
            "1" => LeakStatus.NoLeak,
            "2" => LeakStatus.Leak,
            _ => LeakStatus.Unknown,
        };
    }

    /// <summary>
    /// -10 is checked first and returns 0, although it would otherwise land in the 100 band. For
    /// example, -70 passes none of the -90, -82 and -72 bounds but is within -68, so it gives 60.
    /// </summary>
    internal static int ConvertLevelToPercentage(int level)
    {
        if (level == -10)
            return 0;

        if (level <= -90)
            return 0;
        else if (level <= -82)
            return 20;
        else if (level <= -72)
            return 40;
        else if (level <= -68)
            return 60;
        else if (level <= -57)
            return 80;
        else
            return 100;
    }

    /// <summary>
    /// Both bounds are inclusive, so (0, 4) reads five entries, and an end past the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal static string GetBitsBetween(int[] bits, int start, int end)
    {
        var result = new System.Text.StringBuilder();
        for (int i = start; i <= end; i++)
        {
            result.Append(bits[i]);
        }
        return result.ToString();
    }

    /// <summary>
    /// The string is reversed before base-2 parsing: "10100" becomes "00101", which is 5.
    /// </summary>
    internal static int GetIntFromBitString(string bitString) => Convert.ToInt32(ReverseString(bitString), 2);

    private static string ReverseString(string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }
}
