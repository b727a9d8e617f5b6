/*
 * Tests the Cylinders tab in the running app shared by the App collection. The list shows the
 * service's Cylinders, each logged in the database under a single scan group. The row template,
 * the selection and the info button open popups. The last test checks that appearing again
 * re-enables the back command after SetActivityIndicator disabled it.
 */
using Xunit;
using CommunityToolkit.Maui.Views;
using IntegraLibrary.Models;
using VelroDex.Interfaces;
using VelroDex.PopupViews;
using VelroDex.ViewModels;

namespace VelroDex.Tests;

[Collection("App")]
public class CylindersTabTests(AppFixture app)
{
    CollectionView List => app.CylindersPage.FindByName<CollectionView>("cylinderList");

    [Fact]
    public void AppearingScansAndListsEveryCylinderLoggedUnderOneScanGroup()
    {
        var cylinders = app.Resolve<IIntegraService>().Cylinders;
        Assert.NotEmpty(cylinders);
        Assert.Equal(cylinders, List.ItemsSource.Cast<IntegraModuleCoreInformation>());

        // This matches logged devices to cylinders by comparing DeviceGUID with DeviceId.
        var logged = App.DB.BleDevices.Where(d => cylinders.Select(c => c.DeviceId).Contains(d.DeviceGUID)).ToList();
        Assert.Equal(cylinders.Count, logged.Count);
        Assert.Single(logged.Select(d => d.ScanGroupId).Distinct());

        var cylinder = cylinders[0];
        // This builds a row from the list's template by hand, so its bindings can be checked
        // without the list rendering it.
        var row = (Layout)List.ItemTemplate.CreateContent();
        row.BindingContext = cylinder;
        var labels = row.Children.OfType<Label>().Select(l => l.Text).ToList();
        Assert.Equal([$"{cylinder.Percentage}%", cylinder.DisplayName, cylinder.GasName], labels.Take(3));
        // Percentages below 15 show in the app's Red resource and all others in Green.
        Assert.Equal(Application.Current.Resources[cylinder.Percentage < 15 ? "Red" : "Green"], row.Children.OfType<Label>().First().TextColor);
        // Remaining time reads in days from one day up, and in hours below that.
        Assert.EndsWith(cylinder.WorkingTime.RemainingDays >= 1 ? "days" : "hrs", labels[3]);
        Assert.NotNull(row.Children.OfType<Image>().Single().Source);
    }

    [Fact]
    public void TappingACylinderOpensItsDetailsAndTheInfoIconOpensTheLegend()
    {
        var cylinder = (IntegraModuleCoreInformation)List.ItemsSource.Cast<object>().Last();
        List.SelectedItem = cylinder;
        var details = Assert.IsType<CylinderDetailsPopup>(TopPopup());
        Assert.Same(cylinder, details.BindingContext);
        // Opening the popup clears the list's selection.
        Assert.Null(List.SelectedItem);
        details.Close();

        app.CylindersPage.FindByName<ImageButton>("infoButton").SendClicked();
        var info = Assert.IsType<DetailsInfoPopup>(TopPopup());
        info.Close();
        Assert.Empty(Popup.Showing);
    }

    [Fact]
    public void AppearingAgainReenablesBack()
    {
        var viewModel = app.Resolve<ExpCylindersPageViewModel>();
        viewModel.SetActivityIndicator();
        // SetActivityIndicator disables back, and a disappear-and-appear cycle enables it again.
        Assert.False(viewModel.NavigateBackCommand.CanExecute(null));
        app.CylindersPage.SendDisappearing();
        app.CylindersPage.SendAppearing();
        Assert.True(viewModel.NavigateBackCommand.CanExecute(null));
    }

    Popup TopPopup() => Popup.Showing.Last();
}
