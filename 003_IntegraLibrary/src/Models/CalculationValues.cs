/*
 * Holds a friendly name and numeric constants for one service UUID, with each property tagged by
 * its own characteristic UUID. The values are plain doubles with no conversion or checks here, so
 * they read as 0 until they are set.
 */
namespace IntegraLibrary.Models;

[BTService("7ca52202-7dc0-4204-8737-b504e691bac0")]
public class CalculationValues
{
    /// <summary>
    /// Sets the name to an empty string so it is not null before assignment. KgConst and KgToLConst
    /// are not listed but already default to 0.
    /// </summary>
    public CalculationValues()
    {
        FriendlyName = string.Empty;

        BargConst = 0;
        DensityEmptyKgm3 = 0;
        DensityFullKgm3 = 0;
        DensityNConst = 0;
        ExponentialDecayConstant = 0;
        FreqToDensityFactorA = 0;
        FreqToDensityFactorB = 0;
        FreqToDensityFactorC = 0;
    }

    [BTCharacteristic("0000cac0-0000-1000-8000-00805f9b34fb")]
    public string FriendlyName { get; set; }

    [BTCharacteristic("0000cac1-0000-1000-8000-00805f9b34fb")]
    public double DensityEmptyKgm3 { get; set; }

    [BTCharacteristic("0000cac2-0000-1000-8000-00805f9b34fb")]
    public double DensityFullKgm3 { get; set; }

    [BTCharacteristic("0000cac3-0000-1000-8000-00805f9b34fb")]
    public double FreqToDensityFactorA { get; set; }

    [BTCharacteristic("0000cac4-0000-1000-8000-00805f9b34fb")]
    public double FreqToDensityFactorB { get; set; }

    [BTCharacteristic("0000cac5-0000-1000-8000-00805f9b34fb")]
    public double FreqToDensityFactorC { get; set; }

    // volume & time calculation constants

    [BTCharacteristic("0000cac6-0000-1000-8000-00805f9b34fb")]
    public double ExponentialDecayConstant { get; set; }

    [BTCharacteristic("0000cac7-0000-1000-8000-00805f9b34fb")]
    public double DensityNConst { get; set; }

    [BTCharacteristic("0000cac8-0000-1000-8000-00805f9b34fb")]
    public double KgConst { get; set; }

    [BTCharacteristic("0000cac9-0000-1000-8000-00805f9b34fb")]
    public double BargConst { get; set; }

    [BTCharacteristic("0000caca-0000-1000-8000-00805f9b34fb")]
    public double KgToLConst { get; set; }
}
