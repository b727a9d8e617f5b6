/*
 * Checks the state the fixture's start leaves behind: the database file, three tabs with Cylinders
 * selected, and resource texts.
 */
using Xunit;
using VelroDex.il8n;
using VelroDex.Views;

namespace VelroDex.Tests;

[Collection("App")]
public class StartTests(AppFixture app)
{
    [Fact]
    public void StartOpensTheDatabaseAndTheCylindersTab()
    {
        Assert.True(File.Exists(Path.Combine(app.DataFolder, "EvriRia.db3")));
        Assert.Equal(["Settings", "Cylinders", "Support"], app.Shell.CurrentItem.Items.Select(tab => tab.Title));
        Assert.Equal("Cylinders", app.Shell.CurrentItem.CurrentItem.Title);
        Assert.IsType<ExpCylindersPage>(app.CylindersPage);
    }

    [Fact]
    public void TextsComeFromTheResourcesAndAnUnknownKeyThrows()
    {
        var translate = new TranslateExtension();
        Assert.Equal("Reorder", translate.TranslateString("ReorderTitle"));
        // An unknown key throws instead of returning some fallback text.
        Assert.Throws<KeyNotFoundException>(() => translate.TranslateString("NoSuchKey"));
    }
}
