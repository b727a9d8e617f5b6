using Xunit;
using Android.Host;
using CommunityToolkit.Maui.Views;
using IntegraLibrary.Models;
using Microsoft.AppCenter.Analytics;
using VelroDex.Interfaces;
using VelroDex.Models;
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
        Assert.Equal("secure.reorder.example", AndroidHost.Device.Opened.Last().Host);
        ButtonFor(popup, null).SendClicked();
        Assert.Empty(Popup.Showing);
    }

    [Theory]
    [InlineData("Rename", typeof(RenameCylinder))]
    [InlineData("History", typeof(CylinderUsageHistory))]
    public async Task RenameAndHistoryNavigateAndClose(string button, Type page)
    {
        ButtonFor(Open(), button).SendClicked();
        Assert.Empty(Popup.Showing);
        Assert.IsType(page, app.Shell.CurrentPage);
        Assert.EndsWith(page.Name, app.Shell.CurrentState.Location.OriginalString);
        await app.Shell.Navigation.PopAsync();
    }

    [Fact]
    public void FirmwareLineFollowsTheSetting()
    {
        Assert.False(Open().ShowFirmware);
        var settings = new AppGeneralSettings { Id = 1, ShowFirmware = true, Mode = ContentCalculation.ContentMode.ECO };
        App.DB.AppGeneralSettings.Add(settings);
        App.DB.SaveChanges();
        try
        {
            Assert.True(new CylinderDetailsPopup(Cylinder, app.Resolve<INavigationService>()).ShowFirmware);
        }
        finally
        {
            App.DB.AppGeneralSettings.Remove(settings);
            App.DB.SaveChanges();
            ((CylinderDetailsPopup)Popup.Showing.Last()).Close();
        }
    }
}
