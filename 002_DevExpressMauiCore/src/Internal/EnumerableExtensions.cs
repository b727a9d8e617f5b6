using System;
using System.Collections.Generic;
namespace DevExpress.Maui.Core.Internal {
	public static class EnumerableExtensions {
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) {
			foreach(var item in source)
				action(item);
		}
		/// <summary>
		/// The position of the first item that matches, or -1.
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate) {
			int index = 0;
			foreach(var item in source) {
				if(predicate(item))
					return index;
				index++;
			}
			return -1;
		}
	}
}
