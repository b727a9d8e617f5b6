using System;
using System.Collections.Generic;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Stores value in field and runs changed only when the value differs.
	/// </summary>
	public static class SetPropertyHelper {
		public static bool Set<T>(ref T field, T value, Action changed) {
			return Set(ref field, value, (ov, nv) => changed?.Invoke());
		}
		public static bool Set<T>(ref T field, T value, Action<T, T> changed) {
			if(EqualityComparer<T>.Default.Equals(field, value))
				return false;
			var ov = field;
			field = value;
			changed?.Invoke(ov, value);
			return true;
		}
	}
}
