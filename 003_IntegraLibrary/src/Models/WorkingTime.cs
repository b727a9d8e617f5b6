namespace IntegraLibrary.Models;

/// <summary>
/// Remaining arc time and typical working days for one percentage and one set of calculation
/// settings, as ContentCalculation gives them for the mode.
/// </summary>
public class WorkingTime
{
    public WorkingTime(int percentage, double flowRate, double weldDuration, double dutyCycle, double workTime, ContentCalculation.ContentMode mode)
    {
        var results = new ContentCalculation(flowRate, mode, weldDuration, dutyCycle, workTime, percentage).Results;

        RemainingHours = results.ApproxWorkingTimeRemaining;
        RemainingDays = results.ApproxTypicalDaysRemaining;
    }

    /// <summary>
    /// Hours of welding (arc time) left in the cylinder.
    /// </summary>
    public double RemainingHours { get; }

    /// <summary>
    /// Working days left at the daily working time and duty cycle.
    /// </summary>
    public double RemainingDays { get; }
}
