// Stand-in for the Android host (Mono.Android's Android.App.Activity): the screen the app runs in.
// The host program creates one; dialogs attach to it.
namespace Android.App;

public class Activity
{
}
