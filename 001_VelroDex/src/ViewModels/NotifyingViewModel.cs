/*
 * Base for view models that raises PropertyChanged and keeps a busy flag which disables the home
 * and back navigation commands. Setting the flag through IsRunningActivityIndicator re-raises
 * change events for the commands and re-queries their can-execute state. The back command sets the
 * flag and then pops a page through the injected navigation service.
 */
using VelroDex.Interfaces;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace VelroDex.ViewModels
{
    public abstract class NotifyingViewModel : INotifyPropertyChanged
    {
        private readonly INavigationService _navigationService;
        bool _isRunningActivityIndicator;
        private ICommand? navigateHomeCommand;
        private ICommand? navigateBackCommand;
        protected NotifyingViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
        public bool IsRunningActivityIndicator
        {
            get => _isRunningActivityIndicator;
            set
            {
                // Returning early when the value is unchanged keeps bindings and commands from
                // being refreshed for nothing.
                if (_isRunningActivityIndicator == value)
                    return;

                SetProperty(ref _isRunningActivityIndicator, value);
                OnPropertyChanged(nameof(IsRunningActivityIndicator));
                OnPropertyChanged(nameof(NavigateHomeCommand));
                OnPropertyChanged(nameof(NavigateBackCommand));
                // The commands stay the same instances, so their can-execute is re-queried here.
                (navigateHomeCommand as Command)?.ChangeCanExecute();
                (navigateBackCommand as Command)?.ChangeCanExecute();
            }
        }
        public void SetActivityIndicator()
        {
            IsRunningActivityIndicator = true;
        }
        public void UnSetActivityIndicator()
        {
            IsRunningActivityIndicator = false;
        }

        /// <summary>
        /// Built once on first read; it can execute only while the busy flag is false.
        /// </summary>
        public ICommand NavigateHomeCommand => navigateHomeCommand ??= new Command(NavigateHome, CanNavigateHome);
        private bool CanNavigateHome() => !IsRunningActivityIndicator;
        private void NavigateHome()
        {
            SetActivityIndicator();
        }
        
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The returned task is discarded so the call fits the Action the Command expects.
        /// </summary>
        public ICommand NavigateBackCommand => navigateBackCommand ??= new Command(() => { _ = NavigateBack(); }, CanNavigateBack);
        private bool CanNavigateBack() => !IsRunningActivityIndicator;
        private Task NavigateBack()
        {
            // Raising the flag first disables both commands, so a second press cannot start
            // another pop while this one runs.
            SetActivityIndicator();
            return _navigationService.PopAsync();
        }
        /// <summary>
        /// Uses object Equals, so setting 5 over 5 returns false and raises nothing, while 5 over 6
        /// stores it and notifies under the caller's property name.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            if (Equals(storage, value))
                return false;

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
