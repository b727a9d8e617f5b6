// Stand-in for the Android host's handlers: holds the element and the MauiContext over the app's
// services, which is what Shell needs to build pages through dependency injection. There is no
// native view, so property updates and commands go nowhere.
namespace Android.Host;

public class HostHandler : IElementHandler
{
    public HostHandler(IMauiContext mauiContext)
    {
        MauiContext = mauiContext;
    }

    public object PlatformView => null;
    public IElement VirtualView { get; private set; }
    public IMauiContext MauiContext { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    public void Invoke(string command, object args) { }
    public void DisconnectHandler() => VirtualView = null;
}
