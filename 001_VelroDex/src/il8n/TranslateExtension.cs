using System.Globalization;
using System.Resources;
using VelroDex.Interfaces;

namespace VelroDex.il8n;

/// <summary>
/// Gives the text stored under Text in the app's resources (Resources/Strings/AppResources.resx), in
/// the culture that ILocalize reports. Usable as {il8n:Translate Key} or {il8n:Translate Text=Key}.
/// </summary>
[ContentProperty(nameof(Text))]
public class TranslateExtension : IMarkupExtension<string>
{
    static readonly ResourceManager resources = new("VelroDex.src.Resources.Strings.AppResources", typeof(TranslateExtension).Assembly);

    public string Text { get; set; }

    public string ProvideValue(IServiceProvider serviceProvider) => TranslateString(Text);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

    /// <summary>
    /// A key with no text is a fault in the app, so it throws rather than show the key.
    /// </summary>
    public string TranslateString(string key)
    {
        CultureInfo culture = IPlatformApplication.Current.Services.GetRequiredService<ILocalize>().GetCurrentCultureInfo();
        return resources.GetString(key, culture) ?? throw new KeyNotFoundException($"No text for key {key}");
    }
}
