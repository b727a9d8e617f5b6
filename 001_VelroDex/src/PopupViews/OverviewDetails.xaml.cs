using VelroDex.il8n;
using CommunityToolkit.Maui.Views;

namespace VelroDex.PopupViews;

public partial class OverviewDetails : Popup
{
	public OverviewDetails()
	{
		InitializeComponent();
        // The XAML labels bind to FullString, InUseString and LowEmptyString, so the popup must be
        // its own binding context.
        BindingContext = this;
	}

    private void OnClose(object sender, EventArgs e)
    {
        this.Close();
    }

    public string FullString
    {
        get
        {

            // Texts are translated on each read and never re-raised, so a language change shows
            // only in a new popup.
            TranslateExtension extension = new TranslateExtension();
            string Option = extension.TranslateString("FullString");
            string percent = extension.TranslateString("TextToString");

            return Option + " (100% " + percent.ToLower() + " 95%)";
        }
    }

    public string InUseString
    {
        get
        {
            TranslateExtension extension = new TranslateExtension();
            string Option = extension.TranslateString("InUseString");
            string percent = extension.TranslateString("TextToString");

            // 15 is the warning level; keep it equal here and in LowEmptyString so the ranges
            // meet.
            return Option + " (94% " + percent.ToLower() + " " + 15.ToString() + "%)";
        }
    }
    public string LowEmptyString
    {
        get
        {
            TranslateExtension extension = new TranslateExtension();
            string Option = extension.TranslateString("LowEmptyString");

            return Option + " (< " + 15.ToString() + "%)";
        }
    }

}
