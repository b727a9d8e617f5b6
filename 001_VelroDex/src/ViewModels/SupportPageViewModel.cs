/*
 * Builds one browser-opening command per support button and an appearing command that clears the
 * activity indicator.
 */
using System.Windows.Input;
using VelroDex.Interfaces;

namespace VelroDex.ViewModels;

/// <summary>
/// Each support entry opens its own page in the browser.
/// </summary>
public class SupportPageViewModel : NotifyingViewModel
{
    public SupportPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        AppearingCommand = new Command(UnSetActivityIndicator);
        KnowHowButtonCommand = OpenCommand("https://support.example/know-how");
        MyEvriRiaButtonCommand = OpenCommand("https://support.example/my-account");
        WeldingGasSelectorButtonCommand = OpenCommand("https://support.example/gas-selector");
        SDSButtonCommand = OpenCommand("https://support.example/sds");
        AskTheExpertButtonCommand = OpenCommand("https://support.example/ask-the-expert");
    }

    public ICommand AppearingCommand { get; }
    public ICommand KnowHowButtonCommand { get; }
    public ICommand MyEvriRiaButtonCommand { get; }
    public ICommand WeldingGasSelectorButtonCommand { get; }
    public ICommand SDSButtonCommand { get; }
    public ICommand AskTheExpertButtonCommand { get; }

    /// <summary>
    /// Each call captures its own link, so every command keeps its own address. Command runs the
    /// async lambda without being awaited, so Execute returns before the browser has opened.
    /// </summary>
    static ICommand OpenCommand(string link) => new Command(async () => await Browser.Default.OpenAsync(link));
}
