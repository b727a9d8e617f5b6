using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Maui.Core.Internal {
	public static class SizeCalculator {
		/// <summary>
		/// Absolute and auto items take their own length; star items share what is left in
		/// proportion to their stars. A star item whose share falls outside its Min or Max is fixed
		/// there and the rest is shared again among the others. Example: 300 across three single
		/// stars with Min 20, 150 and 30 gives 75, 150 and 75.
		/// </summary>
		public static IEnumerable<double> Measure(IEnumerable<ConstrainedSize> sizes, double length) {
			var items = sizes.ToList();
			var result = new double[items.Count];
			var stars = new List<int>();
			for(int i = 0; i < items.Count; i++) {
				if(items[i].Length.IsStar)
					stars.Add(i);
				else
					result[i] = items[i].Clamp(items[i].Length.IsAuto ? items[i].GetAutoLength() : items[i].Length.Value);
			}
			double rest = length - result.Sum();
			while(stars.Count > 0) {
				double unit = rest / stars.Sum(i => items[i].Length.Value);
				var fixedItems = stars.Where(i => items[i].Clamp(unit * items[i].Length.Value) != unit * items[i].Length.Value).ToList();
				if(fixedItems.Count == 0) {
					stars.ForEach(i => result[i] = unit * items[i].Length.Value);
					break;
				}
				foreach(int i in fixedItems) {
					result[i] = items[i].Clamp(unit * items[i].Length.Value);
					rest -= result[i];
					stars.Remove(i);
				}
			}
			return result;
		}
	}
}
