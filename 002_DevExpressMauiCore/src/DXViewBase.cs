using DevExpress.Maui.Core.Internal;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
	/// <summary>
	/// A view that measures and arranges its own visual children. Derived classes lay them out in
	/// MeasureCore and ArrangeCore; when InverseLayoutCore is true, every size and rect passing
	/// between them and the base has its axes swapped.
	/// </summary>
	public abstract class DXViewBase : DXViewBaseCore {
		ObservableCollection<VisualElement> visualChildren;
		bool isArranged;
		protected DXViewBase() {
			EnsureCtor();
		}
		/// <summary>
		/// The children are logical children too, so they get this view as parent and inherit its
		/// binding context.
		/// </summary>
		protected internal override ObservableCollection<VisualElement> VisualChildrenCore { get { EnsureCtor(); return visualChildren; } }
		protected virtual bool InverseLayoutCore { get => false; }
		/// <summary>
		/// Runs OnBeforeCtor once, on the first call: from the constructor, or earlier from a
		/// property callback that fires while the base classes are still being constructed.
		/// </summary>
		protected void EnsureCtor() {
			if(visualChildren != null)
				return;
			visualChildren = new ObservableCollection<VisualElement>();
			visualChildren.CollectionChanged += OnVisualChildrenChanged;
			OnBeforeCtor();
		}
		protected virtual void OnBeforeCtor() { }
		/// <summary>
		/// Puts nv in ov's place among the children, for a view that shows one content view.
		/// </summary>
		protected void ReplaceVisualChild(View ov, View nv) {
			if(ov != null)
				VisualChildrenCore.Remove(ov);
			if(nv != null)
				VisualChildrenCore.Add(nv);
		}
		protected abstract Size MeasureCore(Size s);
		protected abstract void ArrangeCore(Rect bounds);
		/// <summary>
		/// True also invalidates each child's measure, for changes that alter what the children
		/// themselves are given.
		/// </summary>
		protected void InvalidateMeasure(bool invalidateChildren) {
			if(invalidateChildren)
				foreach(IView child in VisualChildrenCore)
					child.InvalidateMeasure();
			InvalidateMeasure();
		}
		protected Size MeasureChild(VisualElement child, Size s) {
			s = Inverse(s);
			return Inverse(((IView)child).Measure(s.Width, s.Height));
		}
		protected void ArrangeChild(VisualElement child, Rect r) => ((IView)child).Arrange(Inverse(r));
		protected Size GetDesiredSize(VisualElement child) => Inverse(child.DesiredSize);
		protected Size GetSizeRequest(VisualElement child) => Inverse(new Size(child.WidthRequest, child.HeightRequest));
		protected Size GetMaxSizeRequest(VisualElement child) => Inverse(new Size(child.MaximumWidthRequest, child.MaximumHeightRequest));
		/// <summary>
		/// The size that the content needs within s, with no margin or size requests applied.
		/// </summary>
		internal override Size MainMeasure(Size s) => Inverse(MeasureCore(Inverse(s)));
		/// <summary>
		/// Lays the children out in r, which is in this view's own coordinates.
		/// </summary>
		internal override void MainArrange(Rect r) {
			isArranged = true;
			ArrangeCore(Inverse(r));
		}
		/// <summary>
		/// Takes the margin off the constraints and measures the content within the size requests;
		/// the result is the request if set, else the content's size, kept within the minimum, the
		/// maximum and the constraint.
		/// </summary>
		protected override Size MeasureOverride(double widthConstraint, double heightConstraint) {
			var margin = Margin;
			double width = Math.Max(0, widthConstraint - margin.HorizontalThickness);
			double height = Math.Max(0, heightConstraint - margin.VerticalThickness);
			var content = MainMeasure(new Size(
				Math.Min(width, WidthRequest >= 0 ? WidthRequest : MaximumWidthRequest),
				Math.Min(height, HeightRequest >= 0 ? HeightRequest : MaximumHeightRequest)));
			return new Size(
				Resolve(width, WidthRequest, content.Width, MinimumWidthRequest, MaximumWidthRequest) + margin.HorizontalThickness,
				Resolve(height, HeightRequest, content.Height, MinimumHeightRequest, MaximumHeightRequest) + margin.VerticalThickness);
		}
		/// <summary>
		/// MAUI places the view in bounds first, then the children are laid out in its frame, once:
		/// a platform view that lays them out in its own layout pass (Android's PView) has done so
		/// while MAUI placed it.
		/// </summary>
		protected override Size ArrangeOverride(Rect bounds) {
			isArranged = false;
			var size = base.ArrangeOverride(bounds);
			if(!isArranged)
				MainArrange(new Rect(Point.Zero, size));
			return size;
		}
		static double Resolve(double constraint, double request, double measured, double min, double max) {
			double length = request >= 0 ? request : measured;
			return Math.Min(constraint, Math.Max(min, Math.Min(max, length)));
		}
		Size Inverse(Size s) => InverseLayoutCore ? new Size(s.Height, s.Width) : s;
		Rect Inverse(Rect r) => InverseLayoutCore ? r.Inverse() : r;
		void OnVisualChildrenChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.Action == NotifyCollectionChangedAction.Reset)
				ClearLogicalChildren();
			if(e.OldItems != null)
				foreach(Element child in e.OldItems)
					RemoveLogicalChild(child);
			var newItems = e.Action == NotifyCollectionChangedAction.Reset ? visualChildren : e.NewItems;
			if(newItems != null)
				foreach(Element child in newItems)
					AddLogicalChild(child);
#if ANDROID
			if(Handler is DXViewBaseHandler handler) {
				if(e.Action == NotifyCollectionChangedAction.Reset)
					handler.ClearChildren();
				if(e.OldItems != null)
					foreach(Element child in e.OldItems)
						handler.RemoveChild(child);
				if(newItems != null)
					foreach(Element child in newItems)
						handler.AddChild(child);
			}
#endif
			InvalidateMeasure();
		}
	}
}
