/*
 * Bundles one Plugin.BLE device with a set of per-device model objects, each created once in the
 * constructor and exposed read-only. IsConnected, Rssi and Name read the current Device on every
 * get. When Device is null they return false, 0 and an empty string.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace IntegraLibrary.Models;

public class IntegraModuleData : INotifyPropertyChanged
{
    private IDevice _device;
    public event PropertyChangedEventHandler PropertyChanged;
    
    public Guid DeviceId { get; }
    
    public bool IsConnected => Device?.State == Plugin.BLE.Abstractions.DeviceState.Connected;
    public int Rssi => Device?.Rssi ?? 0; 
    public string Name => Device?.Name ?? string.Empty;

    public IDevice Device
    {
        get => _device;
        set
        {
            // The three device-derived properties are announced only when the Device reference
            // changes; state or RSSI changes on the same device raise nothing here.
            if(Equals(_device, value)) return;
            _device = value;
            OnPropertyChanged(nameof(IsConnected));
            OnPropertyChanged(nameof(Rssi));
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged();
        }
    }
    
    public GenericProfile GenericProfile { get; }
    public HardwareInfo HardwareInfo { get; }
    public CalculationValues CalculationValues { get; }
    public CylinderInfo CylinderInfo { get; }
    public ValveInfo ValveInfo { get; }
    public DataLog DataLog { get; }

    public IntegraModuleData(IDevice device)
    {
        Device = device;
        // A null device gets a random Guid, so DeviceId is still set but matches no real device.
        DeviceId = device?.Id ?? Guid.NewGuid();
        GenericProfile = new GenericProfile { DeviceName = device?.Name ?? string.Empty };
        HardwareInfo = new HardwareInfo();
        CalculationValues = new CalculationValues();
        CylinderInfo = new CylinderInfo();
        ValveInfo = new ValveInfo();
        DataLog = new DataLog();

    }

    public void OnPropertyChanged([CallerMemberName]string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
