/*
 * Popup that closes when its close handler fires and, below Android API 30, sizes itself to full
 * screen width and half height.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Devices;

namespace VelroDex.PopupViews;

public partial class ConfigDetailsPopup : Popup
{
    public ConfigDetailsPopup()
    {
        InitializeComponent();
        // Dividing pixels by density gives device-independent units, e.g. 1080×2400 at density 3
        // yields 360×400.
        if ((int)Android.OS.Build.VERSION.SdkInt < 30)
            Size = new Microsoft.Maui.Graphics.Size(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density, DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 2);
    }

    void OnClose(object sender, EventArgs e)
    {
        Close();
    }
}
