// Stand-in for the Android host's launcher, browser and e-mail composer: records each link it is
// asked to open and each message it is asked to send, in order.
using Microsoft.Maui.ApplicationModel.Communication;

namespace Android.Host;

public class DeviceServices : ILauncher, IBrowser, IEmail
{
    public List<Uri> Opened { get; } = new();
    public List<EmailMessage> Sent { get; } = new();

    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        Opened.Add(uri);
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        Opened.Add(new Uri(request.File.FullPath));
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => OpenAsync(uri);

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        Sent.Add(message);
        return Task.CompletedTask;
    }
}
