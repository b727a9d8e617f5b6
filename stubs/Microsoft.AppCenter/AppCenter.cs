// Stand-in for Microsoft.AppCenter (AppCenter.Start): remembers which services were started; no
// data leaves the device.
namespace Microsoft.AppCenter;

public static class AppCenter
{
    static readonly HashSet<Type> started = new();

    public static void Start(string appSecret, params Type[] services)
    {
        started.UnionWith(services);
    }

    internal static bool IsStarted(Type service) => started.Contains(service);
}
