using System.Collections.Generic;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// The elements a panel shows, in item order. As the shown items move, elements leave at one end
	/// and join at the other.
	/// </summary>
	public class VisibleElementCollection {
		readonly List<LayoutElement> items;
		public VisibleElementCollection(int capacity) {
			items = new List<LayoutElement>(capacity);
		}
		public int Count => items.Count;
		public LayoutElement this[int index] => items[index];
		public LayoutElement First => items.Count > 0 ? items[0] : null;
		public LayoutElement Last => items.Count > 0 ? items[items.Count - 1] : null;
		public IEnumerable<LayoutElement> Items => items;
		public void AddToStart(LayoutElement element) {
			items.Insert(0, element);
		}
		public void AddToEnd(LayoutElement element) {
			items.Add(element);
		}
		public void RemoveElement(bool fromStart) {
			items.RemoveAt(fromStart ? 0 : items.Count - 1);
		}
	}
}
