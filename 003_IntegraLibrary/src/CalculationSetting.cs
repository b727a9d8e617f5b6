/*
 * Mutable holder for one set of calculation inputs: the integers start at 0 and Mode starts at
 * ECO, the enum's zero value.
 */
namespace IntegraLibrary;

using IntegraLibrary.Models;

using static IntegraLibrary.Models.ContentCalculation;

public class CalculationSetting
{
    public int WorkTime { get; set; } = 0;
    public int DutyCycle { get; set; } = 0;
    public int WeldDuration { get; set; } = 0;
    public ContentCalculation.ContentMode Mode { get; set; }
    public int FlowRate { get; set; } = 0;
}
