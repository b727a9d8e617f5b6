/*
 * Holds thirteen settable integer settings with no checks, conversion or behaviour; a property
 * that is never assigned reads as zero and cannot be told apart from a real zero.
 */
namespace IntegraLibrary.Models;

/// <summary>
/// The valve's configuration values, shown on the debug page.
/// </summary>
public class ValveInfo
{
    public int DisplayShutoffTime { get; set; }

    public int LeakTestDuration { get; set; }

    public int GasId { get; set; }

    public int NoFlowChangeTollerance { get; set; }

    public int Version { get; set; }

    public int UnknownDuration1 { get; set; }

    public int UnknownDuration2 { get; set; }

    public int SampleDurationSleep { get; set; }

    public int UnknownInterval1 { get; set; }

    public int UnknownInterval2 { get; set; }

    public int UnknownInterval3 { get; set; }

    public int StandbyTime { get; set; }

    public int LeakThreshold { get; set; }
}
