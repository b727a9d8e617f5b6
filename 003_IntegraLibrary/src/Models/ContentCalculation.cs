/*
 * Builds a 100-row table that maps a fill percentage to litres and display labels, then uses it
 * for consumption and remaining-time estimates. Both constructors fill the table through
 * SetupBaseData before anything reads it. The parameterised constructor feeds the average flow
 * rate and the daily flow time into the daily consumption and stores all of them in Results.
 * Remaining working time and days come from the table litres at the given percentage divided by
 * flowRate and a mode factor, not from the average flow rate.
 */
namespace IntegraLibrary.Models;

/// <summary>
/// One immutable table row: a percentage, its status text, the litres it stands for and a label for
/// those litres.
/// </summary>
public class ContentData
{
    public int ContentPercentage { get; }
    public string ContentDisplayPercentage { get; }
    public double ContentLitres { get; }
    public string DisplayContentLitres { get; }

    public ContentData(int contentPercentage, string contentDisplayPercentage, double contentLitres, string displayContentLitres)
    {
        ContentPercentage = contentPercentage;
        ContentDisplayPercentage = contentDisplayPercentage;
        ContentLitres = contentLitres;
        DisplayContentLitres = displayContentLitres;
    }
}

public class ContentCalculationResults
{
    public double ApproxAvgFlowRate { get; set; }
    public double ApproxDailyFlowTime { get; set; }
    public double ApproxDailyConsumption { get; set; }
    public double ApproxWorkingTimeRemaining { get; set; }
    public double ApproxTypicalDaysRemaining { get; set; }
}

public class ContentCalculation
{
    /// <summary>
    /// ApproxAvgFlowRate returns 0 for values other than these two, while the constructor sends
    /// every non-ECO value down the STD branch.
    /// </summary>
    public enum ContentMode
    {
        [System.ComponentModel.Description("ECO")]
        ECO = 0,

        [System.ComponentModel.Description("+")]
        STD = 1
    }

    public List<ContentData> ContentData { get; }

    public List<int> FlowRates { get; }

    public ContentCalculationResults? Results { get; }

    private const double fudge_factor_eco = 1.25;
    private const double fudge_factor_plus = 1.5;
    private const double EcoSurgeVol = 0.12;
    private const double StdSurgeVol = 0.5;

    /// <summary>
    /// Nothing in this class assigns it, so it stays 0 and the step divisor in SetupBaseData is
    /// just i + 1.
    /// </summary>
    private int zeroPercent;

    /// <summary>
    /// The litres the generated rows approach at 0 percent; no row for 0 is ever added.
    /// </summary>
    private double zeroPercentValue = 368.4;

    /// <summary>
    /// Rounds to the nearest multiple, with halves going up, based on the remainder. For example,
    /// 1234 to 10 leaves 4, which is below 5, so the result is 1230; 1235 leaves 5 and becomes
    /// 1240.
    /// </summary>
    private static double RoundToNearest(double Amount, double RoundTo)
    {
        double modulusVal;

        modulusVal = Amount % RoundTo;
        if (modulusVal < RoundTo / 2.0)
        {
            //Less that the half way; so round down
            Amount -= modulusVal;
        }
        else
        {
            //equal or more than the half way, round up
            Amount += RoundTo - modulusVal;
        }

        return Amount;
    }

    private double ExcelRound(double value, int decimals)
    {
        /*
        Another thing to consider is the fact that some decimal numbers can not
        be represented exactly in binary (e.g. 0.1). As a result the common
        built-in System.Math.Round function as well as Excel can produce
        answers different to what is intuitively expected, whereas this
        version of Round gives results consistent with manual rounding.  The
        user has to be careful in this respect.
        */

        if (decimals < 0)
        {
            // Scales down, rounds to a whole number and scales back up: 1234 with -2 gives 12.34,
            // then 12, then 1200.
            double p = Math.Pow(10, -decimals);
            return ExcelRound(value / p, 0) * p;
        }
        else
            return Math.Round(value, decimals, System.MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Rows 100 and 99 are seeded, and each row from 98 down to 1 is derived from the row above it,
    /// so the rows have to be built in descending order.
    /// </summary>
    void SetupBaseData()
    {
        ContentData.Add(new ContentData(100, "FULL", 9210, "> 9000"));
        ContentData.Add(new ContentData(99, "FULL", 8749.5, "> 9000"));

        // add in the central values as generated

        for (int i = 98; i > 0; i--)
        {
            double a = ContentData.Find(x => x.ContentPercentage == i + 1)?.ContentLitres ?? 0;
            // Removes an equal share of what lies above zeroPercentValue, which keeps the steps
            // linear at (8749.5 - 368.4) / 99 ≈ 84.66 litres. Row 98 comes out at about 8664.84,
            // row 50 at about 4601.28 and row 1 at about 453.06.
            double contentLitres = a - ((a - this.zeroPercentValue) / (i + 1 - this.zeroPercent));
            string label = ContentData.Find(x => x.ContentPercentage == i + 1)?.DisplayContentLitres ?? "";

            // Rows 98 to 96 copy the label of the row above, so all of them show "> 9000".
            if (i > 95)
            {
                ContentData.Add(new ContentData(i, "FULL", contentLitres, label));
                continue;
            }
            if (i < 6)
            {
                ContentData.Add(new ContentData(i, "REPLACE", contentLitres, "0"));
                continue;
            }

            // Rows 95 to 6 take the previous label's number and subtract 100: row 95 reads ">
            // 9000" from row 96 and gets 8900, and the label reaches 0 at row 6.
            label = label.Replace("> ", "").Trim();
            _ = int.TryParse(label, out int labelValue);
            labelValue -= 100;

            ContentData.Add(new ContentData(i, "FULL", contentLitres, Convert.ToString(labelValue)));
        }

        //add in flow rate values

        for (int i = 6; i < 35; i++)
        {
            // Adds flow rates 6 to 34 inclusive, 29 values in all.
            FlowRates.Add(i);
        }
    }

    private static double ToPercent(double value) => value / 100;

    /// <summary>
    /// Equals flowRate plus the surge volume spread over weldDuration / 60. With flowRate 12 and
    /// weldDuration 30, ECO gives 12 + 0.12 / 0.5 = 12.24 and STD gives 13. A weldDuration of 0
    /// gives positive infinity.
    /// </summary>
    private static double ApproxAvgFlowRate(double flowRate, ContentMode contentMode, double weldDuration)
    {
        if (contentMode == ContentMode.ECO)
            return ((flowRate * (weldDuration / 60)) + EcoSurgeVol) / (weldDuration / 60);

        if (contentMode == ContentMode.STD)
            return ((flowRate * (weldDuration / 60)) + StdSurgeVol) / (weldDuration / 60);

        return 0;
    }

    /// <summary>
    /// For example, 8 working units at a duty cycle of 25 give 8 × 0.25 × 60 = 120.
    /// </summary>
    private static double ApproxDailyFlowTime(double dutyCycle, double dailyWorkingTime) => dailyWorkingTime * (dutyCycle / 100) * 60;

    /// <summary>
    /// With the ECO example, 12.24 × 120 = 1468.8 rounds to 1470.
    /// </summary>
    private static double ApproxDailyConsumption(double approxAvgFlowRate, double approxDailyFlowTime) => RoundToNearest(approxAvgFlowRate * approxDailyFlowTime, 10);

    /// <summary>
    /// Rounds the row's litres to whole litres, with halves away from zero. A percentage outside 1
    /// to 100 has no row and gives 0.
    /// </summary>
    private double GetContentLevelFromPercentage(int percentage)
    {
        var cd = ContentData.Find(x => x.ContentPercentage == percentage);
        return ExcelRound(cd?.ContentLitres ?? 0, 0);
    }

    /// <summary>
    /// A percentage with no row, such as 0 or 101, reports REPLACE.
    /// </summary>
    public string GetContentLevelDisplayFromPercentage(int percentage)
    {
        var cd = ContentData.Find(x => x.ContentPercentage == percentage);
        return cd?.ContentDisplayPercentage ?? "REPLACE";
    }

    /// <summary>
    /// Divides the litres by the average flow rate scaled by the duty-cycle fraction, then rounds
    /// to the nearest 5.
    /// </summary>
    private double ApproxWorkingTimeRemaining(double approxAvgFlowRate, double dutyCycle, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return RoundToNearest(contentLevel / (approxAvgFlowRate * dutyCycle / 100), 5);
    }

    /// <summary>
    /// At 50 percent (4601 litres) and flowRate 12, this gives 4601 / (12 × 1.25 × 60) = 4601 / 900
    /// ≈ 5.11. The Plus variant uses 1.5 and gives ≈ 4.26.
    /// </summary>
    private double ApproxWorkingTimeRemainingEco(double flowRate, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return contentLevel / (flowRate * fudge_factor_eco * 60);
    }

    private double ApproxWorkingTimeRemainingPlus(double flowRate, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return contentLevel / (flowRate * fudge_factor_plus * 60);
    }

    private double ApproxTypicalDaysRemaining(double approxDailyConsumption, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return ExcelRound(contentLevel / approxDailyConsumption, 1);
    }

    /// <summary>
    /// Adds hoursPerDay times the duty-cycle fraction as a further divisor. With 8 hours, duty
    /// cycle 25, flowRate 12 and 50 percent, this gives 4601 / 2160 ≈ 2.13; the Eco variant gives
    /// 4601 / 1800 ≈ 2.56.
    /// </summary>
    private double ApproxTypicalDaysRemainingPlus(double hoursPerDay, double dutyCycle, double flowRate, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return contentLevel / ((hoursPerDay * ToPercent(dutyCycle)) * flowRate * 60 * fudge_factor_plus);
    }

    /// <summary>
    /// The lookup already returns whole litres, so rounding to one decimal keeps a whole number.
    /// </summary>
    public double ApproxContentLitres(int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return ExcelRound(contentLevel, 1);
    }

    private double ApproxTypicalDaysRemainingEco(double hoursPerDay, double dutyCycle, double flowRate, int percentage)
    {
        double contentLevel = GetContentLevelFromPercentage(percentage);
        return contentLevel / ((hoursPerDay * ToPercent(dutyCycle)) * flowRate * 60 * fudge_factor_eco);
    }

    /// <summary>
    /// The table must exist before any estimate reads it, and the average flow rate and daily flow
    /// time must be computed before the daily consumption that uses them.
    /// </summary>
    public ContentCalculation(double flowRate, ContentMode contentMode, double weldDuration, double dutyCycle, double dailyWorkingTime, int percentage)
    {
        ContentData = new List<ContentData>();
        FlowRates = new List<int>();

        SetupBaseData();

        Results = new();

        double approxAvgFlowRate = ApproxAvgFlowRate(flowRate, contentMode, weldDuration);
        Results.ApproxAvgFlowRate = approxAvgFlowRate;

        double approxDailyFlowTime = ApproxDailyFlowTime(dutyCycle, dailyWorkingTime);
        Results.ApproxDailyFlowTime = approxDailyFlowTime;

        double approxDailyConsumption = ApproxDailyConsumption(approxAvgFlowRate, approxDailyFlowTime);
        Results.ApproxDailyConsumption = approxDailyConsumption;

        if (contentMode == ContentMode.ECO)
        {
            Results.ApproxWorkingTimeRemaining = ApproxWorkingTimeRemainingEco(flowRate, percentage);
            Results.ApproxTypicalDaysRemaining = ApproxTypicalDaysRemainingEco(dailyWorkingTime, dutyCycle, flowRate, percentage);
        }
        else
        {
            Results.ApproxWorkingTimeRemaining = ApproxWorkingTimeRemainingPlus(flowRate, percentage);
            Results.ApproxTypicalDaysRemaining = ApproxTypicalDaysRemainingPlus(dailyWorkingTime, dutyCycle, flowRate, percentage);
        }
    }

    /// <summary>
    /// Builds only the table. Results is created, but all of its values stay 0.
    /// </summary>
    public ContentCalculation()
    {
        Results = new();

        ContentData = new List<ContentData>();
        FlowRates = new List<int>();
        SetupBaseData();
    }
}
