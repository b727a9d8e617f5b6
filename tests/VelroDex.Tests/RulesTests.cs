/*
 * Checks the rules behind the cylinder list without opening pages. The collection reports an
 * item's property changes, the converters pick colors, texts and symbols from the app resources,
 * settings fall back to defaults, and each new scan takes the next scan group in the database.
 * Every cylinder gets the same fixed calculation settings, so results depend only on the
 * advertised name.
 */
using Xunit;
using System.Collections.Specialized;
using IntegraLibrary;
using IntegraLibrary.Models;
using VelroDex.Converters;
using VelroDex.Services;

namespace VelroDex.Tests;

[Collection("App")]
public class RulesTests
{
    /// <summary>
    /// Each call gets a new Guid, so two cylinders never share an id.
    /// </summary>
    static IntegraModuleCoreInformation Cylinder(string advertisedName) =>
        new(Guid.NewGuid(), advertisedName, 99, new CalculationSetting { WorkTime = 8, DutyCycle = 15, WeldDuration = 10, FlowRate = 15 });

    [Fact]
    public void ItemChangesAreReportedAsAReplaceUntilTheItemIsRemoved()
    {
        var first = Cylinder("#&$A01.100050ABC12340One");
        var second = Cylinder("#&$A01.100050ABC12350Two");
        var cylinders = new TrulyObservableCollection<IntegraModuleCoreInformation> { first, second };
        var changes = new List<NotifyCollectionChangedEventArgs>();
        cylinders.CollectionChanged += (_, e) => changes.Add(e);

        second.FriendlyName = "Renamed";
        // Each event for a property change must be a Replace at the item's index, 1 for the second
        // item, carrying that item.
        Assert.All(changes, e => Assert.Equal((NotifyCollectionChangedAction.Replace, 1, second), (e.Action, e.NewStartingIndex, (IntegraModuleCoreInformation)e.NewItems[0])));
        Assert.NotEmpty(changes);

        // Once the item is removed, its changes must raise no events.
        cylinders.Remove(second);
        changes.Clear();
        second.FriendlyName = "Gone";
        Assert.Empty(changes);
    }

    [Fact]
    public void PercentageTurnsRedBelowTheWarningLevel()
    {
        var converter = new ThresholdColorConverter();
        // 14 maps to Red and 15 to Green, so 15 is the lowest value that is not red.
        Assert.Equal(Application.Current.Resources["Red"], converter.Convert(14, typeof(Color), null, null));
        Assert.Equal(Application.Current.Resources["Green"], converter.Convert(15, typeof(Color), null, null));
    }

    [Fact]
    public void RemainingTimeShowsDaysThenArcHoursUnderADay()
    {
        var converter = new RemainingDaysToHrConverter();
        var full = Cylinder("#&$A01.100100ABC12340Full").WorkingTime;
        var low = Cylinder("#&$A01.100001ABC12340Low").WorkingTime;
        // A full cylinder shows days and a nearly empty one shows hours, each with at most one
        // decimal.
        Assert.Equal($"{full.RemainingDays:0.#} days", converter.Convert(full, typeof(string), null, null));
        Assert.Equal($"{low.RemainingHours:0.#} hrs", converter.Convert(low, typeof(string), null, null));
    }

    [Theory]
    [InlineData("#&$A21.100050ABC12340Leaked", "LeakSymbol")]
    [InlineData("#&$A11.100050ABC12340Tested", "NoLeakSymbol")]
    [InlineData("#&$A01.100050ABC12340Untested", "NoTestSymbol")]
    public void LeakSymbolFollowsTheLeakTest(string advertisedName, string symbol)
    {
        var cylinder = Cylinder(advertisedName);
        // Compared by reference, so the converter must return the resource object itself.
        Assert.Same(Application.Current.Resources[symbol], new LeakTestSymbolConvertor().Convert(cylinder.LeakTestColor, typeof(ImageSource), null, null));
    }

    [Fact]
    public void WithoutASettingsRowCylindersUseTheAppDefaults()
    {
        // A new random id has no settings row, so these values are the app defaults.
        var defaults = App.DB.GetSettings(Guid.NewGuid());
        Assert.Equal((8, 15, 10, 15, ContentCalculation.ContentMode.ECO), (defaults.WorkTime, defaults.DutyCycle, defaults.WeldDuration, defaults.FlowRate, defaults.Mode));
    }

    [Fact]
    public void EachNewServiceLogsItsScanUnderTheNextGroup()
    {
        var last = App.DB.BleDevices.Max(d => d.ScanGroupId);
        new MockIntegraService().StartScan();
        // The new scan's rows are one group past the previous highest.
        Assert.Equal(last + 1, App.DB.BleDevices.Max(d => d.ScanGroupId));
    }
}
