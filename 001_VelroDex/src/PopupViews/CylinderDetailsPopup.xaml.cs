/*
 * Shows the details of one cylinder in a popup, reading its values directly from the cylinder's
 * core information object and a firmware visibility flag from stored app settings. The button
 * handlers either open an external reorder page, or start navigation to the rename or
 * usage-history page and then close the popup. The cylinder is passed to those pages under the key
 * "SelectedCylinder".
 */
using VelroDex.Interfaces;
using VelroDex.Models;
using VelroDex.ViewModels;

using CommunityToolkit.Maui.Views;

using IntegraLibrary.Models;

using Microsoft.AppCenter.Analytics;

namespace VelroDex.PopupViews
{
    public partial class CylinderDetailsPopup : Popup
    {
        readonly INavigationService _navigationService;
        IntegraModuleCoreInformation _integraModuleCoreInformation;
        private bool _showFirmware;

        public IntegraModuleCoreInformation integraModuleCoreInformation
        {
            get => _integraModuleCoreInformation;
            set
            {
                // The static object.Equals is used here, so null and equal values skip the change
                // notification, and bound views refresh only on a real change.
                if (Equals(_integraModuleCoreInformation, value))
                {
                    return;
                }

                _integraModuleCoreInformation = value;
                OnPropertyChanged();
            }
        }

        public bool ShowFirmware
        {
            get => _showFirmware;
            set
            {
                if (_showFirmware == value)
                {
                    return;
                }

                _showFirmware = value;
                OnPropertyChanged();
            }
        }

        public CylinderDetailsPopup(IntegraModuleCoreInformation cylinder, INavigationService navigationService)
        {
            InitializeComponent();
            integraModuleCoreInformation = cylinder;
            _navigationService = navigationService;
            // The cylinder is the binding context, not the popup, so bindings without an explicit
            // source resolve against the cylinder's properties rather than popup members such as
            // ShowFirmware.
            BindingContext = integraModuleCoreInformation;
            // Only the settings row with Id 1 is read. When it is missing, ShowFirmware keeps its
            // default of false.
            AppGeneralSettings appGeneralSettings = App.DB.AppGeneralSettings.Where(y => y.Id == 1).FirstOrDefault();
            if (appGeneralSettings != null)
            {
                ShowFirmware = appGeneralSettings.ShowFirmware;
            }
        }

        // Event handler for reordering the cylinder
        private void Reorder(object sender, EventArgs e)
        {
            Analytics.TrackEvent("ReOrder Cylinder");
            Launcher.OpenAsync("https://secure.reorder.example/login/authenticate.aspx");
        }

        private async void NavigateToRename(object sender, EventArgs e)
        {
            var parameters = new Dictionary<string, object>
            {
                { "SelectedCylinder", integraModuleCoreInformation }
            };

            // In debug mode both pages are requested with the same parameters, DebugPage first;
            // it is awaited so the two navigations do not overlap.
            if (App.IsDebugMode)
                await _navigationService.NavigateToAsync("DebugPage", parameters);
            // The call is not awaited, so Close runs right after navigation starts rather than
            // after it completes.
            _navigationService.NavigateToAsync("RenameCylinder",parameters);
            Close();
        }

        private void NavigateToCylinderHistory(object sender, EventArgs e)
        {
            var parameters = new Dictionary<string, object>
            {
                { "SelectedCylinder", integraModuleCoreInformation }
            };

            // Close follows immediately, without waiting for the history page navigation to
            // finish.
            _navigationService.NavigateToAsync("CylinderUsageHistory", parameters);
            Close();
        }

        private void ClosePopup(object sender, EventArgs e)
        {
            Close();
        }
    }
}
