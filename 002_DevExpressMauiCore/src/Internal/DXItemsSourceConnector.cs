using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Generates one child into target for each item of ItemsSource, from the template the
	/// selector picks, else from ItemTemplate, else from the default factory, and follows changes
	/// of a source that notifies them. Children added to target by hand are left alone.
	/// </summary>
	public class DXItemsSourceConnector<T> where T : BindableObject {
		readonly BindableObject owner;
		readonly Func<object, T> defaultFactory;
		readonly Action<T, object> bindItem;
		readonly IList<T> target;
		readonly List<T> generated = new List<T>();
		IEnumerable itemsSource;
		DataTemplate itemTemplate;
		DataTemplateSelector itemTemplateSelector;
		/// <summary>
		/// With no bindItem, a generated child gets its item as binding context.
		/// </summary>
		public DXItemsSourceConnector(BindableObject owner, Func<object, T> defaultFactory, Action<T, object> bindItem, IList<T> target) {
			this.owner = owner;
			this.defaultFactory = defaultFactory;
			this.bindItem = bindItem ?? ((x, item) => x.BindingContext = item);
			this.target = target;
		}
		public IEnumerable ItemsSource {
			get => itemsSource;
			set {
				if(itemsSource is INotifyCollectionChanged oldSource)
					oldSource.CollectionChanged -= OnSourceChanged;
				itemsSource = value;
				if(itemsSource is INotifyCollectionChanged newSource)
					newSource.CollectionChanged += OnSourceChanged;
				Regenerate();
			}
		}
		public DataTemplate ItemTemplate { get => itemTemplate; set { itemTemplate = value; Regenerate(); } }
		public DataTemplateSelector ItemTemplateSelector { get => itemTemplateSelector; set { itemTemplateSelector = value; Regenerate(); } }
		void Regenerate() {
			RemoveAt(0, generated.Count);
			if(itemsSource != null)
				Insert(0, itemsSource.Cast<object>());
		}
		void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e) {
			switch(e.Action) {
				case NotifyCollectionChangedAction.Add:
					Insert(e.NewStartingIndex < 0 ? generated.Count : e.NewStartingIndex, e.NewItems.Cast<object>());
					break;
				case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
					RemoveAt(e.OldStartingIndex, e.OldItems.Count);
					break;
				case NotifyCollectionChangedAction.Replace when e.OldStartingIndex >= 0:
					RemoveAt(e.OldStartingIndex, e.OldItems.Count);
					Insert(e.NewStartingIndex, e.NewItems.Cast<object>());
					break;
				default:
					Regenerate();
					break;
			}
		}
		/// <summary>
		/// A generated child goes before the one generated for the item that follows it, or after
		/// the last generated child, or at the end of target when none is generated yet.
		/// </summary>
		void Insert(int index, IEnumerable<object> items) {
			foreach(var item in items) {
				var child = Create(item);
				int position = index < generated.Count ? target.IndexOf(generated[index]) : generated.Count > 0 ? target.IndexOf(generated[^1]) + 1 : target.Count;
				generated.Insert(index++, child);
				target.Insert(position, child);
			}
		}
		void RemoveAt(int index, int count) {
			for(int i = 0; i < count; i++) {
				target.Remove(generated[index]);
				generated.RemoveAt(index);
			}
		}
		T Create(object item) {
			var template = itemTemplateSelector?.SelectTemplate(item, owner) ?? itemTemplate;
			var child = template == null ? defaultFactory(item) : (T)template.CreateContent();
			bindItem(child, item);
			return child;
		}
	}
}
