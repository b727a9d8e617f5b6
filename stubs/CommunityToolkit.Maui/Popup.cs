// Stand-in for CommunityToolkit.Maui (CommunityToolkit.Maui.Views.Popup and showing it over a
// page): a popup is a dialog over the screen, outside the page navigation. Showing one puts it on
// screen with the page as its parent, so its resources and bindings resolve; Close() takes it off.
namespace CommunityToolkit.Maui.Views;

public class Popup : ContentView
{
    static readonly List<Popup> showing = new();

    /// <summary>
    /// The popups on screen, the most recent last.
    /// </summary>
    public static IReadOnlyList<Popup> Showing => showing;

    /// <summary>
    /// The size the popup asks for; empty leaves it to its content.
    /// </summary>
    public Size Size { get; set; }

    internal void Show(Page page)
    {
        Parent = page;
        showing.Add(this);
    }

    public void Close()
    {
        if (showing.Remove(this))
            Parent = null;
    }
}

public static class PopupExtensions
{
    public static void ShowPopup(this Page page, Popup popup) => popup.Show(page);
}
