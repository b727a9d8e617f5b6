/*
 * Popup code-behind; OnClose dismisses the popup.
 */
using CommunityToolkit.Maui.Views;
using System;

namespace VelroDex.PopupViews;

public partial class DetailsInfoPopup : Popup
{
	public DetailsInfoPopup()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Sender and arguments are ignored.
    /// </summary>
    void OnClose(object sender, EventArgs e)
    {
        Close();
    }
}
