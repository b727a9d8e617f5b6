/*
 * Turns a scanned module's advertised name string into bindable properties for display. The
 * constructor seeds empty strings and the calculation setting, then calls Update, which slices the
 * name at fixed positions into gas id, leak status, firmware, percentage, CTN and friendly name.
 * Later scans call Update again with a fresh name and RSSI. Each setter skips unchanged values,
 * then raises PropertyChanged for itself and for the computed properties that read it, such as
 * DisplayName, InRange, LeakTestColor and WorkingTime. Bound views therefore refresh derived
 * values without listening for them separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using IntegraLibrary;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Devices;

namespace IntegraLibrary.Models;

public class IntegraModuleCoreInformation : INotifyPropertyChanged
{
    private string _id;
    private int _percentage;
    private string _ctn;
    private string _friendlyName;
    private char _gasId;
    private int _rssi;
    private int _signalLevel;
    private DateTime? _lastDataPull;
    private bool _isLoadingData;
    private bool _isRenaming;
    private bool _connected;
    private bool _inRange;
    private Guid _deviceId;
    private long _lastSeenEpoch;
    private bool _isActive;
    private string _firmwareVersion;
    private LeakStatus _leakStatus;
    private CalculationSetting _calculationSetting;
    private double _deviceDateTimeOffsetSeconds;

    /// <summary>
    /// The strings are set to empty before Update runs, so if Update rejects a null or short name
    /// they read as empty rather than null. In that case DeviceId also stays Guid.Empty, because
    /// the isNew assignment sits inside the length check.
    /// </summary>
    public IntegraModuleCoreInformation(Guid deviceId, string deviceName, int rssi, CalculationSetting calculationSetting)
    {
        Id = string.Empty;
        CTN = string.Empty;
        FriendlyName = string.Empty;
        FirmwareVersion = string.Empty;
        DataLogItems = new List<DataLogItem>();
        CalculationSetting = calculationSetting;
        Update(deviceName, rssi, deviceId, true);
    }

    /// <summary>
    /// A null name, or one shorter than its layout's fields (21 characters for "#&$", 15 otherwise),
    /// is ignored and leaves every property unchanged. Only the constructor passes isNew, so later
    /// calls never replace DeviceId.
    /// </summary>
    public void Update(string deviceName, int rssi, Guid deviceId = default, bool isNew = false)
    {
        if (!string.IsNullOrEmpty(deviceName) && deviceName.Length >= (deviceName.StartsWith("#&$", StringComparison.Ordinal) ? 21 : 15))
        {
            if (isNew)
            {
                DeviceId = deviceId;
            }

            Id = deviceName;
            // Index 3 holds the gas id in both layouts; for example, a name beginning "#&$A" gives
            // GasId 'A'.
            GasId = deviceName.Substring(3, 1)[0];
            var rawLeakStatus = string.Empty;
            string firmwareVersion;
            string percentage;
            int percentageStart;
            int ctnStart;
            int nameStart;

            // Field offsets for the "#&$" layout: leak flag at 4, five-character firmware at 5 to
            // 9, percentage at 10 to 12, CTN at 13 to 19, and the friendly name from 21 to the
            // end.
            if(string.Equals(deviceName.Substring(0, 3), "#&$", StringComparison.Ordinal))
            {
                rawLeakStatus = deviceName.Substring(4, 1);
                firmwareVersion = deviceName.Substring(5, 5);
                percentageStart = 10;
                ctnStart = 13;
                nameStart = 21;
            }
            else
            {
                // This layout has no leak field, so leak status is parsed from an empty string.
                firmwareVersion = "0.03";
                // Without the "#&$" marker, each field starts six places earlier: percentage at 4
                // to 6, CTN at 7 to 13, and the name from 15.
                percentageStart = 4;
                ctnStart = 7;
                nameStart = 15;
            }
            
            percentage = deviceName.Substring(percentageStart, 3);
            CTN = deviceName.Substring(ctnStart, 7);
            // The friendly name is everything from nameStart on, so a name of exactly the minimum
            // length passes an empty string to FormatCTN.
            FriendlyName = IntegraUtils.FormatCTN(deviceName.Substring(nameStart, deviceName.Length - nameStart));
            // NumberStyles.Any with the invariant culture accepts surrounding whitespace, so " 85"
            // gives 85; text that does not parse, such as "1A0", yields 0.
            if (int.TryParse(percentage, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out var percentageAsInt))
            {
                Percentage = percentageAsInt;
            }
            else
            {
                Percentage = 0;
            }

            // Percentage is assigned the parsed value first and corrected afterwards, so listeners
            // can briefly see an out-of-range value: "150" raises a change to 150 and then another
            // to 0.
            if (Percentage > 100)
            {
                Percentage = 0;
            }
            

            FirmwareVersion = firmwareVersion;
            LeakStatus = IntegraUtils.ParseLeakStatus(rawLeakStatus);
            Rssi = rssi;
            // Rssi is assigned first because the conversion reads the property, which keeps
            // SignalLevel in step with the reading just stored.
            SignalLevel = IntegraUtils.ConvertLevelToPercentage(Rssi);

        }
    }
    
    /// <summary>
    /// Half the main display's width in pixels, recomputed on every get; no change notification is
    /// raised when the display changes.
    /// </summary>
    public double GridWidth => DeviceDisplay.MainDisplayInfo.Width / 2;
    
    
    /// <summary>
    /// Holds the whole advertised name from the last Update that passed the length check.
    /// </summary>
    public string Id
    {
        get => _id;
        private set
        {
            if (string.Equals(_id,value, StringComparison.Ordinal))
            {
                return;
            }
            _id = value;
            OnPropertyChanged();
            
        }
    }

    public int Percentage
    {
        get => _percentage;
        private set
        {
            if (_percentage == value)
            {
                return;
            }

            _percentage = value;
            // Dependents are announced before Percentage itself; PercentAsDecimal maps 85 to 0.85,
            // and WorkingTime is rebuilt from the new value.
            OnPropertyChanged(nameof(PercentAsDecimal));
            OnPropertyChanged(nameof(WorkingTime));
            OnPropertyChanged();
        }
    }

    public double PercentAsDecimal => Percentage / 100d;

    public string CTN
    {
        get => _ctn;
        private set
        {
            if (string.Equals(_ctn, value, StringComparison.Ordinal))
            {
                return;
            }

            _ctn = value;
            OnPropertyChanged(nameof(DisplayName));
            OnPropertyChanged();
        }
    }

    public string FriendlyName
    {
        get => _friendlyName;
        set
        {
            if (string.Equals(_friendlyName, value, StringComparison.Ordinal))
            {
                return;
            }

            _friendlyName = value;
            OnPropertyChanged(nameof(DisplayName));
            // LeakTestColor is announced here because it compares FriendlyName with "LEAKING".
            OnPropertyChanged(nameof(LeakTestColor));
            OnPropertyChanged();
              
        }
    }

    /// <summary>
    /// Falls back to the CTN when the friendly name is null or empty.
    /// </summary>
    public string DisplayName => !string.IsNullOrEmpty(FriendlyName) ? FriendlyName : CTN;

    public char GasId
    {
        get => _gasId;
        private set
        {
            if (_gasId == value)
            {
                return;
            }

            _gasId = value;
            OnPropertyChanged(nameof(CylinderColour));
            OnPropertyChanged(nameof(GasName));
            OnPropertyChanged(nameof(SortValue));
            OnPropertyChanged();
        }
    }

    public int Rssi
    {
        get => _rssi;
        private set
        {
            if (_rssi == value)
            {
                return;
            }

            _rssi = value;
            OnPropertyChanged();
        }
    }

    public int SignalLevel
    {
        get => _signalLevel;
        private set
        {
            if (_signalLevel == value)
            {
                return;
            }

            _signalLevel = value;
            OnPropertyChanged();
        }
    }

    public DateTime? LastDataPull
    {
        get => _lastDataPull;
        set
        {
            if (_lastDataPull == value)
            {
                return;
            }
            _lastDataPull = value;
            OnPropertyChanged();

        }
    }

    public bool IsLoadingData
    {
        get => _isLoadingData;
        set
        {
            if (_isLoadingData == value)
            {
                return;
            }
            _isLoadingData = value;
            OnPropertyChanged();
            
        }
    }
    public bool IsRenaming
    {
        get => _isRenaming;
        set
        {
            if (_isRenaming == value)
            {
                return;
            }
            _isRenaming = value;
            OnPropertyChanged();
            
        }
    }

    public bool Connected
    {
        get => _connected;
        set
        {
            if (_connected == value)
            {
                return;
            }

            _connected = value;
            OnPropertyChanged(nameof(InRangeColor));
            OnPropertyChanged();
            // InRange is announced because its getter ORs in Connected.
            OnPropertyChanged(nameof(InRange));
        }
    }

    public bool InRange
    {
        // Returns true whenever Connected is true, whatever _inRange holds. The setter compares
        // only the stored flag, so with Connected true, assigning false still raises a
        // notification while the getter keeps returning true.
        get => Connected || _inRange;
        set
        {
            if (_inRange == value)
            {
                return;
            }

            _inRange = value;
            OnPropertyChanged(nameof(InRangeColor));
            OnPropertyChanged();
        }
    }

    public Color InRangeColor => InRange ? Colors.White : Colors.LightGray;

    public Color CylinderColour
    {
        get
        {
            if (GasId is 'A' or 'B' or 'C' or 'E' or 'F' or 'G' or 'H' or 'I')
            {
                return Color.FromRgb(97, 153, 59);
            }

            if (GasId is 'D')
            {
                return Color.FromRgb(54, 103, 53);
            }
            
            return Color.FromRgb(82, 89, 93);
        }
    }
    
    public Color LeakTestColor
    {
        get
        {
            // Red takes precedence over any leak status when FriendlyName reads "LEAKING" in any
            // letter case.
            if (Leaked || string.Equals(FriendlyName, "LEAKING", StringComparison.OrdinalIgnoreCase))
            {
                return Colors.Red;
            }

            // LeakTestPerformed is true for every status except TestNotRun, including Unknown, so
            // an Unknown status shows green.
            if (LeakTestPerformed)
            {
                return Colors.Green;
            }
            
            return Colors.White;
        }
    }

    public Guid DeviceId
    {
        get => _deviceId;
        private set
        {
            if (_deviceId == value)
            {
                return;
            }

            _deviceId = value;
            OnPropertyChanged();
        }
    }

    public long LastSeenEpoch
    {
        get => _lastSeenEpoch;
        private set
        {
            if (_lastSeenEpoch == value)
            {
                return;
            }

            _lastSeenEpoch = value;
            OnPropertyChanged();
        }
    }

    public bool IsActive { 
        get => _isActive;
        set
        {
            if (_isActive == value) return;
            _isActive = value;
            OnPropertyChanged();
        }
    }

    public string FirmwareVersion
    {
        get => _firmwareVersion;
        private set
        {
            if (string.Equals(_firmwareVersion,value, StringComparison.Ordinal))
            {
                return;
            }
            _firmwareVersion = value;
            OnPropertyChanged();
            
        }
    }
    
    public LeakStatus LeakStatus
     {
         get => _leakStatus;
         private set
         {
             if (_leakStatus == value) return;
             _leakStatus = value;
             OnPropertyChanged(nameof(Leaked));
             OnPropertyChanged(nameof(LeakTestColor));
             OnPropertyChanged(nameof(LeakTestPerformed));
             OnPropertyChanged();
         } 
     }

    public string GasName => IntegraUtils.GetGasName(GasId);

    public int SortValue => IntegraUtils.GetSortValue(GasId);
    
    public bool Leaked => LeakStatus == LeakStatus.Leak;

    public bool LeakTestPerformed => LeakStatus != LeakStatus.TestNotRun;
    
    public CalculationSetting CalculationSetting
    {
        get => _calculationSetting;
        set
        {
            // The static object.Equals treats two nulls or the same reference as equal and
            // otherwise defers to the type's Equals, so assigning an equal setting raises nothing.
            if (Equals(_calculationSetting,value))
            {
                return;
            }
            _calculationSetting = value;
            OnPropertyChanged(nameof(WorkingTime));
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// A new WorkingTime is built on each get from Percentage and the current CalculationSetting
    /// members. Listeners learn of changes only through the Percentage and CalculationSetting
    /// setters.
    /// </summary>
    public WorkingTime WorkingTime => new(Percentage, CalculationSetting.FlowRate, CalculationSetting.WeldDuration, CalculationSetting.DutyCycle, CalculationSetting.WorkTime, CalculationSetting.Mode);
    
    /// <summary>
    /// The list is created once in the constructor and never replaced; adding or removing items
    /// raises no PropertyChanged.
    /// </summary>
    public IList<DataLogItem> DataLogItems { get; }

    public double DeviceDateTimeOffsetSeconds
    {
        get => _deviceDateTimeOffsetSeconds;
        set
        {
            // Uses exact double equality, so any tiny difference counts as a change and raises a
            // notification.
            if (_deviceDateTimeOffsetSeconds == value) return;
            _deviceDateTimeOffsetSeconds = value;
            OnPropertyChanged();
        }
    }
    
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling setter's name, so setters call this with no argument;
    /// the explicit calls above name computed properties instead.
    /// </summary>
    public void OnPropertyChanged([CallerMemberName]string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
