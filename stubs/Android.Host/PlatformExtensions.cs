// Stand-in for the Android build of MAUI Essentials (Platform.CurrentActivity), added to the
// platform-less Platform class through a C# 14 static extension property.
using Android.App;
using Android.Host;

namespace Microsoft.Maui.ApplicationModel;

public static class PlatformExtensions
{
    extension(Platform)
    {
        public static Activity CurrentActivity => AndroidHost.CurrentActivity;
    }
}
