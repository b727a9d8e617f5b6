/*
 * A popup binds to its own localized legend labels, each pairing a translated name with a
 * percentage range; two ranges use the shared WarningLevel from ThresholdColorConverter.
 */
using VelroDex.Converters;
using VelroDex.il8n;
using CommunityToolkit.Maui.Views;

namespace VelroDex.PopupViews;

public partial class OverviewDetails : Popup
{
	public OverviewDetails()
	{
		InitializeComponent();
        // The XAML bindings resolve against the popup's own properties, which are recomputed on
        // each read and raise no change notification.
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

            TranslateExtension extension = new TranslateExtension();
            string Option = extension.TranslateString("FullString");
            string percent = extension.TranslateString("TextToString");

            // For example, with translations "Full" and "To" this yields "Full (100% to 95%)"; the
            // 95% is fixed and does not follow WarningLevel.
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

            // Both ranges meet at the warning level that colours a cylinder red.
            return Option + " (94% " + percent.ToLower() + " " + ThresholdColorConverter.WarningLevel.ToString() + "%)";
        }
    }
    public string LowEmptyString
    {
        get
        {
            TranslateExtension extension = new TranslateExtension();
            string Option = extension.TranslateString("LowEmptyString");

            // If WarningLevel were 20, this would yield "Name (< 20%)".
            return Option + " (< " + ThresholdColorConverter.WarningLevel.ToString() + "%)";
        }
    }

}
