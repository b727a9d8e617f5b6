/*
 * Tests the cylinder details popup in the running app shared by the App collection. Selecting a
 * cylinder in the Cylinders list opens the popup, and Popup.Showing lists open popups with the
 * newest last. Because the app and its database are shared, the settings changed here are removed
 * again.
 */
using Xunit;
using Android.Host;
using CommunityToolkit.Maui.Views;
using IntegraLibrary.Models;
using Microsoft.AppCenter.Analytics;
using VelroDex.Interfaces;
using VelroDex.PopupViews;
using VelroDex.Views;

namespace VelroDex.Tests;

[Collection("App")]
public class CylinderDetailsPopupTests(AppFixture app)
{
    IntegraModuleCoreInformation Cylinder => app.Resolve<IIntegraService>().Cylinders[0];

    CylinderDetailsPopup Open()
    {
        app.CylindersPage.FindByName<CollectionView>("cylinderList").SelectedItem = Cylinder;
        // The newest popup is the one the selection just opened.
        return (CylinderDetailsPopup)Popup.Showing.Last();
    }

    static Button ButtonFor(CylinderDetailsPopup popup, string text) =>
        popup.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == text);

    [Fact]
    public void ShowsTheCylinderAndReorderTracksAndOpensTheLink()
    {
        var popup = Open();
        var labels = popup.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).ToList();
        Assert.Contains(Cylinder.DisplayName, labels);
        Assert.Contains($"CTN: {Cylinder.CTN}", labels);

        ButtonFor(popup, "Reorder").SendClicked();
        Assert.Equal("ReOrder Cylinder", Analytics.TrackedEvents.Last());
        // Reorder records an analytics event and asks the device to open a link.
        Assert.Equal("secure.reorder.example", AndroidHost.Device.Opened.Last().Host);
        // The only button without text closes the popup, leaving none showing.
        ButtonFor(popup, null).SendClicked();
        Assert.Empty(Popup.Showing);
    }

    [Fact]
    public void FirmwareLineFollowsTheShowFirmwareSetting()
    {
        static int Hidden(CylinderDetailsPopup popup) => popup.GetVisualTreeDescendants().OfType<Label>().Count(l => !l.IsVisible);
        // With default settings one label, the firmware line, is hidden.
        Assert.Equal(1, Hidden(Open()));
        Popup.Showing.Last().Close();

        // The settings page is the current content of the shell item's first section.
        var settings = (SettingsGeneral)((IShellContentController)app.Shell.CurrentItem.Items[0].CurrentItem).GetOrCreateContent();
        settings.SendAppearing();
        try
        {
            settings.GetVisualTreeDescendants().OfType<Switch>().Single().IsToggled = true;
            settings.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == "Save").SendClicked();
            Assert.Equal(0, Hidden(Open()));
        }
        finally
        {
            settings.SendDisappearing();
            // This removes the saved settings row and closes the popup even if an assertion fails,
            // so later tests in the collection start from defaults.
            App.DB.AppGeneralSettings.Remove(App.DB.AppGeneralSettings.Find(1));
            App.DB.SaveChanges();
            Popup.Showing.Last().Close();
        }
    }
}
