// Stand-in for the Android host (Mono.Android's Android.OS.Build.VERSION): the API level of the
// Android release the host pretends to run.
namespace Android.OS;

public static class Build
{
    public static class VERSION
    {
        public static int SdkInt { get; } = 34;
    }
}
