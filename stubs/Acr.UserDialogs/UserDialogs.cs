// Stand-in for Acr.UserDialogs (UserDialogs.Init, UserDialogs.Instance): keeps the factory that
// gives the activity dialogs attach to. The app shows no dialog through it.
using Android.App;

namespace Acr.UserDialogs;

public interface IUserDialogs
{
}

public static class UserDialogs
{
    public static IUserDialogs Instance { get; private set; }

    public static void Init(Func<Activity> topActivityFactory)
    {
        Instance = new UserDialogsImpl(topActivityFactory);
    }

    class UserDialogsImpl(Func<Activity> topActivityFactory) : IUserDialogs
    {
        public Func<Activity> TopActivityFactory => topActivityFactory;
    }
}
