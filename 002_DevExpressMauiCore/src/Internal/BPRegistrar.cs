using System;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Creates bindable properties owned by T whose change callbacks receive the owner and the
	/// values already typed.
	/// </summary>
	public class BPRegistrar<T> {
		public BindableProperty Create<TValue>(string name, TValue defaultValue, Action<T, TValue, TValue> propertyChanged = null) {
			return Create(name, defaultValue, propertyChanged, null, null, BindingMode.OneWay);
		}
		public BindableProperty Create<TValue>(string name, TValue defaultValue, Action<T, TValue, TValue> propertyChanged, Action<T, TValue, TValue> propertyChanging, Func<T, TValue, TValue> coerceValue, BindingMode defaultBindingMode) {
			return BindableProperty.Create(name, typeof(TValue), typeof(T), defaultValue, defaultBindingMode,
				propertyChanged: Changed(propertyChanged),
				propertyChanging: propertyChanging == null ? null : (x, ov, nv) => propertyChanging((T)(object)x, (TValue)ov, (TValue)nv),
				coerceValue: coerceValue == null ? null : (x, v) => coerceValue((T)(object)x, (TValue)v));
		}
		/// <summary>
		/// Only the key sets the value; its BindableProperty is read-only to everyone else.
		/// </summary>
		public BindablePropertyKey CreateReadOnly<TValue>(string name, TValue defaultValue, Action<T, TValue, TValue> propertyChanged = null) {
			return BindableProperty.CreateReadOnly(name, typeof(TValue), typeof(T), defaultValue,
				propertyChanged: Changed(propertyChanged));
		}
		/// <summary>
		/// An attached property named after its getter without the "Get" prefix, so
		/// nameof(GetIsGroupScope) gives "IsGroupScope"; each target's default comes from the
		/// factory the first time it is read.
		/// </summary>
		public BindableProperty CreateAttachedWithDefaultValueFactory<TTarget, TValue>(string getterName, Func<TTarget, TValue> defaultValueFactory) where TTarget : BindableObject {
			string name = getterName.StartsWith("Get", StringComparison.Ordinal) ? getterName.Substring(3) : getterName;
			return BindableProperty.CreateAttached(name, typeof(TValue), typeof(T), default(TValue),
				defaultValueCreator: x => defaultValueFactory((TTarget)x));
		}
		static BindableProperty.BindingPropertyChangedDelegate Changed<TValue>(Action<T, TValue, TValue> propertyChanged) {
			return propertyChanged == null ? null : (x, ov, nv) => propertyChanged((T)(object)x, (TValue)ov, (TValue)nv);
		}
	}
}
