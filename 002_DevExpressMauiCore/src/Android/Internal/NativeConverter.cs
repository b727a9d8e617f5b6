/*
 * Maps a C# bool to the shared Java Boolean True or False instance.
 */
namespace DevExpress.Maui.Core.Android.Internal
{
	internal static class NativeConverter
	{
		internal static Java.Lang.Boolean ToNative(this bool value)
		{
			if(!value)
				return Java.Lang.Boolean.False;
			return Java.Lang.Boolean.True;
		}
	}
}
