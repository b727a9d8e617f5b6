// Stand-in for Microsoft.AppCenter.Analytics (Analytics.TrackEvent): an analytics service, so the
// events are kept here in order, once AppCenter.Start has started Analytics.
namespace Microsoft.AppCenter.Analytics;

public static class Analytics
{
    static readonly List<string> events = new();

    public static IReadOnlyList<string> TrackedEvents => events;

    public static void TrackEvent(string name)
    {
        if (AppCenter.IsStarted(typeof(Analytics)))
            events.Add(name);
    }
}
