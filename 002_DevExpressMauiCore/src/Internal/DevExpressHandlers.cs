using System;
using System.Collections.Generic;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Collects the handler of each view type as the view types register them; UseDevExpress hands
	/// them to the app builder.
	/// </summary>
	public static class DevExpressHandlers {
		static readonly Dictionary<Type, Type> handlers = new Dictionary<Type, Type>();
		internal static IReadOnlyDictionary<Type, Type> Handlers { get { lock(handlers) return new Dictionary<Type, Type>(handlers); } }
		/// <summary>
		/// The first handler registered for a view type stays.
		/// </summary>
		public static void TryAddHandler<TView, THandler>() where THandler : Microsoft.Maui.IElementHandler {
			lock(handlers)
				handlers.TryAdd(typeof(TView), typeof(THandler));
		}
	}
}
