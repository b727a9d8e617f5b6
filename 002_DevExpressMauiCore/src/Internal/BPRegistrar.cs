using System;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Creates bindable properties owned by T whose change callbacks receive the owner and the
	/// values already typed.
	/// </summary>
	public class BPRegistrar<T> where T : BindableObject {
		public BindableProperty Create<TValue>(string name, TValue defaultValue, Action<T, TValue, TValue> propertyChanged = null) {
			return BindableProperty.Create(name, typeof(TValue), typeof(T), defaultValue,
				propertyChanged: propertyChanged == null ? null : (x, ov, nv) => propertyChanged((T)x, (TValue)ov, (TValue)nv));
		}
	}
}
