using System.Collections.Generic;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
	public static class LayoutHelper {
		/// <summary>
		/// The chain of parents from element (itself first with includeSelf) up to the root, or up
		/// to but not including stopAt.
		/// </summary>
		public static IEnumerable<Element> GetParents(Element element, Element stopAt, bool includeSelf) {
			for(var x = includeSelf ? element : element?.Parent; x != null && x != stopAt; x = x.Parent)
				yield return x;
		}
	}
}
