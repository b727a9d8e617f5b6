/*
 * Drives the app's pages through the shared app fixture, reaching each one the way a user does. A
 * page is opened by its route through the navigation service, from the details popup of a cylinder
 * selected in the cylinders list, or by building a tab's content from the shell. Each test then
 * taps controls and sets entry and picker values. It then checks the view model, the shared
 * cylinder collection, the database, or the mail and links the Android host recorded. Several
 * tests change shared state (the debug flag, added cylinders, a saved settings row) and restore it
 * in finally blocks.
 */
using Xunit;
using Android.Host;
using CommunityToolkit.Maui.Views;
using DevExpress.Maui.Charts;
using IntegraLibrary.Models;
using Plugin.BLE.Abstractions.Contracts;
using VelroDex.Interfaces;
using VelroDex.PopupViews;
using VelroDex.Services;
using VelroDex.ViewModels;
using VelroDex.Views;
using BleState = Plugin.BLE.Abstractions.DeviceState;
using static IntegraLibrary.Models.ContentCalculation;

// DebugPage.xaml shows the module data in a TableView of EntryCells, which MAUI marks obsolete.
#pragma warning disable CS0618

namespace VelroDex.Tests;

/// <summary>
/// The pages that AppShell routes to, each reached as the app reaches it: by its route with the
/// selected cylinder, or by its tab.
/// </summary>
[Collection("App")]
public class PagesTests(AppFixture app)
{
    /// <summary>
    /// Supplies the id, name, signal strength and state through its positional properties, so the
    /// debug test can build IntegraModuleData for the device id of an existing cylinder.
    /// </summary>
    sealed record TestDevice(Guid Id, string Name, int Rssi, BleState State) : IDevice;

    /// <summary>
    /// Read through the resolved IIntegraService on each use; tests add to and remove from this
    /// collection directly, so every test sees the changes of the others.
    /// </summary>
    TrulyObservableCollection<IntegraModuleCoreInformation> Cylinders => app.Resolve<IIntegraService>().Cylinders;

    async Task<TPage> Open<TPage>() where TPage : Page
    {
        // The page type's name is used as the route, so the route must match the class name; if
        // any other page ends up current, the type assertion fails.
        await app.Resolve<INavigationService>().NavigateToAsync(typeof(TPage).Name);
        return Assert.IsType<TPage>(app.Shell.CurrentPage);
    }

    /// <summary>
    /// Taps the cylinder in the list and, in its details popup, the button: the popup closes and
    /// the page it opens is returned.
    /// </summary>
    TPage FromDetails<TPage>(IntegraModuleCoreInformation cylinder, string button) where TPage : Page
    {
        // Setting SelectedItem is what brings up the details popup, so the last popup showing is
        // taken to be this cylinder's.
        app.CylindersPage.FindByName<CollectionView>("cylinderList").SelectedItem = cylinder;
        Find<Button>(Popup.Showing.Last(), b => b.Text == button).SendClicked();
        // The popup must have closed before the page it opened becomes current.
        Assert.Empty(Popup.Showing);
        return Assert.IsType<TPage>(app.Shell.CurrentPage);
    }

    /// <summary>
    /// The index picks a tab of the current shell item (0 is Settings and 2 is Support).
    /// GetOrCreateContent builds the page without navigating, so appearing and disappearing must be
    /// sent by hand, as the settings test does.
    /// </summary>
    TPage Tab<TPage>(int index) where TPage : Page =>
        (TPage)((IShellContentController)app.Shell.CurrentItem.Items[index].CurrentItem).GetOrCreateContent();

    /// <summary>
    /// With no match, the first descendant of type T is taken; First throws when nothing matches,
    /// which fails the test.
    /// </summary>
    static T Find<T>(Element page, Func<T, bool> match = null) where T : Element =>
        page.GetVisualTreeDescendants().OfType<T>().First(match ?? (_ => true));

    [Fact]
    public void RenamePassesTheNewNameToTheServiceAndTheListShowsIt()
    {
        var cylinder = Cylinders[0];
        var page = FromDetails<RenameCylinder>(cylinder, "Rename");
        var entry = Find<Entry>(page);
        // The rename entry starts out holding the current friendly name.
        Assert.Equal(cylinder.FriendlyName, entry.Text);

        entry.Text = "Bay 3";
        Find<Button>(page, b => b.Text == "Save").SendClicked();
        // Saving returns to the list, and the same instance is still among its items, now showing
        // the new name.
        Assert.IsType<ExpCylindersPage>(app.Shell.CurrentPage);
        Assert.Contains(cylinder, app.CylindersPage.FindByName<CollectionView>("cylinderList").ItemsSource.Cast<object>());
        Assert.Equal("Bay 3", cylinder.DisplayName);

        // Saving an empty name makes DisplayName fall back to the CTN.
        Find<Entry>(FromDetails<RenameCylinder>(cylinder, "Rename")).Text = string.Empty;
        Find<Button>(app.Shell.CurrentPage, b => b.Text == "Save").SendClicked();
        Assert.Equal(cylinder.CTN, cylinder.DisplayName);
    }

    [Fact]
    public async Task HistoryChartsTheDataLogEmailsItAndGoesBack()
    {
        var cylinder = Cylinders[0];
        var page = FromDetails<CylinderUsageHistory>(cylinder, "History");
        var viewModel = (CylinderUsageHistoryViewModel)page.BindingContext;
        Assert.Equal(cylinder.DisplayName, viewModel.DisplayName);
        var log = cylinder.DataLogItems;
        // Each log item becomes one point from its real-time date and its percentage as a
        // fraction, so 100 becomes 1.0; count and order must match the log.
        Assert.Equal(log.Select(i => new HistoryPoint(i.LogDateRealTime.Value, i.Percentage / 100d)), viewModel.DataSource);
        // The chart's single area series is bound to the very collection the view model exposes.
        Assert.Same(viewModel.DataSource, page.FindByName<ChartView>("historyChart").Series.OfType<AreaSeries>().Single().Data.DataSource);

        Find<Button>(page, b => b.Command == viewModel.EmailHistoryCommand).SendClicked();
        var mail = AndroidHost.Device.Sent.Last();
        Assert.Contains(cylinder.DisplayName, mail.Subject);
        // The body holds one non-empty line per log item.
        Assert.Equal(log.Count, mail.Body.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        Assert.Contains("100%", mail.Body);

        // With no filter, the first button in the tree is taken, and it must lead back to the
        // list.
        Find<Button>(page).SendClicked();
        Assert.IsType<ExpCylindersPage>(app.Shell.CurrentPage);
        FromDetails<CylinderUsageHistory>(cylinder, "History");
        // The view model from the first visit is checked again after the page is reopened.
        Assert.True(viewModel.NavigateBackCommand.CanExecute(null));
        await app.Shell.Navigation.PopAsync();
    }

    [Fact]
    public async Task InDebugModeRenameAlsoOpensTheDebugPageWithTheCylindersModuleData()
    {
        var cylinder = Cylinders[0];
        // The device carries the cylinder's device id and Id, which links this module data to the
        // cylinder.
        var data = new IntegraModuleData(new TestDevice(cylinder.DeviceId, cylinder.Id, -60, BleState.Connected));
        data.HardwareInfo.Serial = "SN-1";
        ((MockIntegraService)app.Resolve<IIntegraService>()).CylinderData.Add(data);
        // The static flag would leak into other tests, so finally resets it and pops back to the
        // root.
        App.IsDebugMode = true;
        try
        {
            FromDetails<RenameCylinder>(cylinder, "Rename");
            // In debug mode, the debug page sits second from the top, just under the rename page.
            var page = Assert.IsType<DebugPage>(app.Shell.Navigation.NavigationStack[^2]);
            Assert.Same(data, ((DebugPageViewModel)page.BindingContext).IntegraModuleData);
            // The first cell of the table's first section shows the serial.
            Assert.Equal("SN-1", ((EntryCell)((TableView)page.Content).Root[0][0]).Text);
        }
        finally
        {
            App.IsDebugMode = false;
            await app.Shell.Navigation.PopToRootAsync();
        }
    }

    [Fact]
    public async Task OverviewCountsEachLevelWithTheBoundsOfItsHelp()
    {
        // The view model from the first open is kept, and the second open is expected to update
        // this same instance.
        var viewModel = (CylindersOverviewViewModel)(await Open<CylindersOverview>()).BindingContext;
        int[] before = [viewModel.Total, viewModel.Full, viewModel.InUse, viewModel.LowEmpty];
        Assert.Equal(Cylinders.Count, before[0]);
        await app.Shell.Navigation.PopAsync();

        // Four extra cylinders use the default settings. Their values sit in pairs around two
        // bounds, and the expected counts put one in Full, two in InUse and one in LowEmpty.
        var edges = new[] { 95, 94, 15, 14 }.Select(p => new IntegraModuleCoreInformation(Guid.NewGuid(), $"#&@A{p:000}ABC12340Edge", -60, App.DB.GetSettings(Guid.Empty))).ToList();
        edges.ForEach(Cylinders.Add);
        try
        {
            var page = await Open<CylindersOverview>();
            Assert.Equal([before[0] + 4, before[1] + 1, before[2] + 2, before[3] + 1], [viewModel.Total, viewModel.Full, viewModel.InUse, viewModel.LowEmpty]);
            page.FindByName<ImageButton>("helpButton").SendClicked();
            // The help popup must be an OverviewDetails; it is closed so no popup stays open for
            // later tests.
            Assert.IsType<OverviewDetails>(Popup.Showing.Last()).Close();
        }
        finally
        {
            // Removing the extra cylinders in finally restores the original count for the other
            // tests.
            edges.ForEach(c => Cylinders.Remove(c));
            await app.Shell.Navigation.PopAsync();
        }
    }

    [Fact]
    public void SettingsShowTheDefaultsAndSavingFeedsEveryCylinder()
    {
        var page = Tab<SettingsGeneral>(0);
        // After appearing, the defaults show and a general settings row with key 1 exists.
        page.SendAppearing();
        try
        {
            var viewModel = (SettingsGeneralViewModel)page.BindingContext;
            Assert.Equal((8, 15, ContentMode.ECO, 15), (viewModel.Settings.WorkTime, viewModel.Settings.DutyCycle, viewModel.Settings.Mode, viewModel.Settings.FlowRates));
            Assert.NotNull(App.DB.AppGeneralSettings.Find(1));
            // The flow rate choices run from 6 to 34, which is 29 values starting at 6.
            Assert.Equal(Enumerable.Range(6, 29), viewModel.FlowRates);

            // The first entry is the work time, which is saved as 6.
            Find<Entry>(page).Text = "6";
            Find<Picker>(page).SelectedItem = ContentMode.STD;
            Find<Picker>(page, p => p.ItemsSource == viewModel.FlowRates).SelectedItem = 20;
            Find<Button>(page, b => b.Text == "Save").SendClicked();

            var saved = App.DB.GetSettings(Guid.Empty);
            Assert.Equal((6, ContentMode.STD, 20), (saved.WorkTime, saved.Mode, saved.FlowRate));
            var cylinder = Cylinders[0];
            // The cylinder's remaining hours must equal a WorkingTime built from its percentage
            // and the saved values, so saving reaches each cylinder's calculation.
            Assert.Equal(new WorkingTime(cylinder.Percentage, 20, 10, 15, 6, ContentMode.STD).RemainingHours, cylinder.WorkingTime.RemainingHours);

            page.FindByName<ImageButton>("helpButton").SendClicked();
            Assert.IsType<ConfigDetailsPopup>(Popup.Showing.Last()).Close();
        }
        finally
        {
            // Removing the row leaves later tests without saved settings.
            page.SendDisappearing();
            App.DB.AppGeneralSettings.Remove(App.DB.AppGeneralSettings.Find(1));
            App.DB.SaveChanges();
        }
    }

    [Fact]
    public void SupportEntriesEachOpenTheirOwnLink()
    {
        var page = Tab<SupportPage>(2);
        var taps = page.GetVisualTreeDescendants().OfType<View>().SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>()).ToList();
        Assert.Equal(5, taps.Count);
        // Each tap command opens a link, which the Android host records.
        taps.ForEach(tap => tap.Command.Execute(null));

        var opened = AndroidHost.Device.Opened.TakeLast(5).ToList();
        // The last five links opened must all differ.
        Assert.Equal(5, opened.Distinct().Count());
        Assert.All(opened, link => Assert.EndsWith(".example", link.Host));
    }
}
