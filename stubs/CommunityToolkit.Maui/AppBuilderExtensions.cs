// Stand-in for CommunityToolkit.Maui (UseMauiCommunityToolkit): its views and behaviours here need
// no services or handlers, so joining the toolkit to the app builder leaves the builder as it is.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
