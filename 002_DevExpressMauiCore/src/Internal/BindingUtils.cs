using System;
using System.Linq.Expressions;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	public class BindingUtils {
		public static BindingUtils Instance { get; } = new BindingUtils();
		/// <summary>
		/// The property takes its name from the accessor, so o => o.TintColor creates
		/// "TintColor" owned by TOwner.
		/// </summary>
		public BindableProperty CreateBindableProperty<TOwner, TValue>(Expression<Func<TOwner, TValue>> property, TValue defaultValue, BindingMode defaultBindingMode) {
			string name = ((MemberExpression)property.Body).Member.Name;
			return BindableProperty.Create(name, typeof(TValue), typeof(TOwner), defaultValue, defaultBindingMode);
		}
	}
}
