// Starts the app as the phone's host would: installs the Android host stand-in, builds the app
// through MauiProgram.CreateMauiApp(), opens its window and shows the current tab's page, then
// prints what opened: the database file, the tabs, the current tab and the cylinders it lists.
// Usage: dotnet run --project examples/VelroDex.Example
using Android.Host;
using VelroDex;
using VelroDex.SQLite;

AndroidHost.Install();
var window = AndroidHost.Start(MauiProgram.CreateMauiApp());
var shell = (Shell)window.Page;
var page = (ContentPage)((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();

Console.WriteLine($"Database: {LiteConnection.DataBasePath} (exists: {File.Exists(LiteConnection.DataBasePath)})");
Console.WriteLine("Tabs: " + string.Join(", ", shell.CurrentItem.Items.Select(tab => tab.Title)));
Console.WriteLine($"Current tab: {shell.CurrentItem.CurrentItem.Title} ({page.GetType().Name})");

// Each row is built from the page's own item template, so it prints what the list shows.
var list = page.FindByName<CollectionView>("cylinderList");
var cylinders = list.ItemsSource.Cast<object>().ToList();
Console.WriteLine($"Cylinders listed: {cylinders.Count}");
foreach (var cylinder in cylinders)
{
    var row = (Layout)list.ItemTemplate.CreateContent();
    row.BindingContext = cylinder;
    var texts = row.Children.Select(child => child switch
    {
        Label label => label.Text,
        Image image => "[" + ((FileImageSource)image.Source).File + "]",
        _ => null
    });
    Console.WriteLine("  " + string.Join("  ", texts));
}
