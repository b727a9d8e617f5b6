// Stand-in for Microsoft.AppCenter.Crashes: the app only names it when starting AppCenter.
namespace Microsoft.AppCenter.Crashes;

public static class Crashes
{
}
