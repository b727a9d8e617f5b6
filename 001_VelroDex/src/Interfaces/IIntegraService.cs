/*
 * Contract for a cylinder service that starts and stops scanning and keeps found cylinders in an
 * observable collection. It looks up cylinder information and data by device id, renames
 * cylinders, and raises events for connection, scanning and progress changes.
 */
using IntegraLibrary.Models;
using VelroDex.Services;

namespace VelroDex.Interfaces;

public interface IIntegraService
{
    TrulyObservableCollection<IntegraModuleCoreInformation> Cylinders { get; }
    IntegraModuleCoreInformation GetCylinder(Guid deviceId);
    IntegraModuleData GetIntegraData(Guid deviceId);
    Task RenameCylinderAsync(Guid deviceId, string name);
    void StartScan();
    void StopScan();
    bool IsBluetoothEnabled { get; }
    event EventHandler<bool> IsConnectedState;
    event EventHandler<bool> IsScanningState;
    event EventHandler<string> ProgressState;
}
