/*
 * Unpacks a status word from raw bytes into 16 integer fields: a 5-bit gas type, 7-bit fill and
 * battery values, and one-bit flags. The bytes become one 0/1 entry per bit, starting at the least
 * significant bit of the first byte. Each field's range is copied out with GetBitsBetween and
 * turned back into a number with GetIntFromBitString. Null or empty data leaves every field at 0.
 */
namespace IntegraLibrary.Models;

using System.Collections;

public class DeviceState
{
    public DeviceState(byte[] data)
    {
        if (data is not null && data.Length > 0)
        {
            // Entries 0 to 7 are data[0] from its least significant bit upward. Fields reach index
            // 31, so fewer than 4 bytes make GetBitsBetween throw, and any bytes after the fourth
            // are ignored.
            int[] bits = new BitArray(data).Cast<bool>().Select(bit => bit ? 1 : 0).ToArray();

            // Example: data[0] = 0x25 (binary 00100101) gives entries 1,0,1,0,0 and the string
            // "10100", which is read as 5, the same as data[0] & 0x1F.
            var gastype = IntegraUtils.GetBitsBetween(bits, 0, 4);
            // These two fields are 7 bits wide, so PercentFull and BatteryLevel range from 0 to
            // 127.
            var percentFull = IntegraUtils.GetBitsBetween(bits, 5, 11);
            var batteryLevel = IntegraUtils.GetBitsBetween(bits, 12, 18);
            // Bits 19 to 31 are one-bit fields, each of which reads as 0 or 1.
            var tamperedGas = IntegraUtils.GetBitsBetween(bits, 19, 19);
            var tamperedHardSoft = IntegraUtils.GetBitsBetween(bits, 20, 20);
            var leaked = IntegraUtils.GetBitsBetween(bits, 21, 21);
            var asleep = IntegraUtils.GetBitsBetween(bits, 22, 22);
            var valveOpen = IntegraUtils.GetBitsBetween(bits, 23, 23);
            var flowPresent = IntegraUtils.GetBitsBetween(bits, 24, 24);
            var serviceDue = IntegraUtils.GetBitsBetween(bits, 25, 25);
            var serviceMode = IntegraUtils.GetBitsBetween(bits, 26, 26);
            var errorDetected = IntegraUtils.GetBitsBetween(bits, 27, 27);
            var viewedUnauthorisedSoft = IntegraUtils.GetBitsBetween(bits, 28, 28);
            var testPerformed = IntegraUtils.GetBitsBetween(bits, 29, 29);
            var sensorPresent = IntegraUtils.GetBitsBetween(bits, 30, 30);
            var reservedField = IntegraUtils.GetBitsBetween(bits, 31, 31);

            GasTypeID = IntegraUtils.GetIntFromBitString(gastype);
            PercentFull = IntegraUtils.GetIntFromBitString(percentFull);
            BatteryLevel = IntegraUtils.GetIntFromBitString(batteryLevel);
            GasTampered = IntegraUtils.GetIntFromBitString(tamperedGas);
            HardwareSoftwareTampered = IntegraUtils.GetIntFromBitString(tamperedHardSoft);
            Leaked = IntegraUtils.GetIntFromBitString(leaked);
            Asleep = IntegraUtils.GetIntFromBitString(asleep);
            ValveOpen = IntegraUtils.GetIntFromBitString(valveOpen);
            FlowPresent = IntegraUtils.GetIntFromBitString(flowPresent);
            ServiceDue = IntegraUtils.GetIntFromBitString(serviceDue);
            ServiceMode = IntegraUtils.GetIntFromBitString(serviceMode);
            ErrorDetected = IntegraUtils.GetIntFromBitString(errorDetected);
            ViewedByUnauthorisedSoftware = IntegraUtils.GetIntFromBitString(viewedUnauthorisedSoft);
            LeakTestPerformed = IntegraUtils.GetIntFromBitString(testPerformed);
            SensorPresent = IntegraUtils.GetIntFromBitString(sensorPresent);
            Reserved = IntegraUtils.GetIntFromBitString(reservedField);
        }
    }

    public int GasTypeID { get; }
    public int PercentFull { get; }
    public int BatteryLevel { get; }
    public int GasTampered { get; }
    public int HardwareSoftwareTampered { get; }
    public int Leaked { get; }
    public int Asleep { get; }
    public int ValveOpen { get; }
    public int FlowPresent { get; }
    public int ServiceDue { get; }
    public int ServiceMode { get; }
    public int ErrorDetected { get; }
    public int ViewedByUnauthorisedSoftware { get; }
    public int LeakTestPerformed { get; }
    public int SensorPresent { get; }
    public int Reserved { get; }

    public override string ToString()
    {
        return $"GasTypeID:{GasTypeID}, " +
               $"PercentFull:{PercentFull}, " +
               $"BatteryLevel:{BatteryLevel}, " +
               $"GasTampered:{GasTampered}, " +
               $"HardwareSoftwareTampered:{HardwareSoftwareTampered}, " +
               $"Leaked:{Leaked}, " +
               $"Asleep:{Asleep}, " +
               $"ValveOpen:{ValveOpen}, " +
               $"FlowPresent:{FlowPresent}, " +
               $"ServiceDue:{ServiceDue}, " +
               $"ServiceMode:{ServiceMode}, " +
               $"ErrorDetected:{ErrorDetected}, " +
               $"ViewedByUnauthorisedSoftware:{ViewedByUnauthorisedSoftware}, " +
               $"LeakTestPerformed:{LeakTestPerformed}, " +
               $"SensorPresent:{SensorPresent}, " +
               $"Reserved:{Reserved}";
    }
}
