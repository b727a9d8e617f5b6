using System.Runtime.CompilerServices;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Hosting;
namespace DevExpress.Maui {
	public static class AppHostBuilderExtensions {
		/// <summary>
		/// The view types register their handlers in their static constructors, so these run
		/// first; then every collected handler goes to the builder.
		/// </summary>
		public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder) {
			RuntimeHelpers.RunClassConstructor(typeof(DXImage).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DXViewBaseCore).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SafeKeyboardAreaView).TypeHandle);
			return builder.ConfigureMauiHandlers(x => {
				foreach(var pair in DevExpressHandlers.Handlers)
					x.TryAddHandler(pair.Key, pair.Value);
			});
		}
	}
}
