/*
 * Cylinder colour built either from RGBA bytes, which also yield a #RRGGBB string without alpha
 * (255, 128, 0 gives "#FF8000"), or straight from a hex string.
 */
namespace IntegraLibrary.Models;

public class CylinderColour
{
    public byte Red { get; }
    public byte Green { get; }
    public byte Blue { get; }
    public byte Alpha { get; }

    public string HexColour { get; }

    public CylinderColour(byte red, byte green, byte blue, byte alpha)
    {
        Red = red;
        Green = green;
        Blue = blue;
        Alpha = alpha;

        HexColour = GenerateHexColour();
    }

    /// <summary>
    /// Keeps the string as given and leaves all four bytes at 0, so a later GenerateHexColour call
    /// returns "#000000".
    /// </summary>
    public CylinderColour(string hex) => HexColour = hex;

    public string GenerateHexColour() => $"#{Red:X2}{Green:X2}{Blue:X2}";
}
