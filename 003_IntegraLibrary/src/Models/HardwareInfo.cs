namespace IntegraLibrary.Models;

/// <summary>
/// The module's identity strings, shown on the debug page.
/// </summary>
public class HardwareInfo
{
    public HardwareInfo()
    {
        Serial = string.Empty;
        Product = string.Empty;
        Manufacturer = string.Empty;
    }

    public string Serial { get; set; }

    public string Product { get; set; }

    public string Manufacturer { get; set; }
}
