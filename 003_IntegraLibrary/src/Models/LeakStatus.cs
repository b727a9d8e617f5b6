/*
 * Leak test states; Unknown is the zero default of an unassigned field.
 */
namespace IntegraLibrary.Models;

public enum LeakStatus
{
    Unknown = 0,
    Leak = 49,
    NoLeak = 48,
    TestNotRun = 47
}
