using System;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// The owner may reuse one instance for each raise: it is filled before the handlers run and
	/// cleared after.
	/// </summary>
	public class ValueChangedEventArgs<T> : EventArgs {
		public T OldValue { get; private set; }
		public T NewValue { get; private set; }
		internal void Set(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
		internal void Clear() { Set(default, default); }
	}
	/// <summary>
	/// A handler that sets Cancel keeps the old value.
	/// </summary>
	public class ValueChangingEventArgs<T> : EventArgs {
		public T OldValue { get; private set; }
		public T NewValue { get; private set; }
		public bool Cancel { get; set; }
		internal void Set(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; Cancel = false; }
		internal void Clear() { Set(default, default); }
	}
}
