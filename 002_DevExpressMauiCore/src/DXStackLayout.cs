/*
 * Lays out visible children in a single row. Measure sums their natural widths plus spacing and
 * takes the tallest height. ArrangeCore gives each visible child a slot chosen by one of seven
 * alignment strategies. The strategies share a pattern: compute the width left over after desired
 * sizes and spacing, derive offsets or per-child extensions from it, then walk left to right
 * calling the delegate with the child's index and rectangle. All helpers work along X and Width
 * only, and ArrangeInverse reuses them for the other axis through Inverse. Changing Orientation,
 * ItemSpacing or ItemAlignment invalidates measure.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Maui.Core {
    public class DXStackLayout : DXLayoutBase {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(DXStackLayout), StackOrientation.Vertical, BindingMode.OneWay, null, (BindableObject x, object ov, object nv) => ((DXStackLayout)x).InvalidateMeasure());
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(DXStackLayout), 0.0, BindingMode.OneWay, null, (BindableObject x, object ov, object nv) => ((DXStackLayout)x).InvalidateMeasure());
        public static readonly BindableProperty ItemAlignmentProperty = BindableProperty.Create(nameof(ItemAlignment), typeof(LayoutItemAlignment), typeof(DXStackLayout), LayoutItemAlignment.Start, BindingMode.OneWay, null, (BindableObject x, object ov, object nv) => ((DXStackLayout)x).InvalidateMeasure());
        /// <summary>
        /// Each visible child is measured with infinite width and the caller's height. Widths add
        /// up, the height is the tallest child, and spacing is added once between each neighbouring
        /// pair. Example: widths 30, 40 and 50 with spacing 10 give 120 + 20 = 140, which is cut to
        /// 100 if s.Width is 100. The height is never capped here.
        /// </summary>
        internal static Size Measure(Size s, double spacing, IEnumerable<VisualElement> children, Func<VisualElement, Size, Size> measureChild) {
            double width = 0;
            double height = 0;
            int visibleChildrenCount = 0;
            double heightConstraint = s.Height;
            foreach(VisualElement child in children.Where(x => x.IsVisible)) {
                Size size = measureChild(child, new Size(double.PositiveInfinity, heightConstraint));
                height = Math.Max(height, size.Height);
                width += size.Width;
                ++visibleChildrenCount;
            }
            // No spacing is added for zero or one visible child, so an empty row measures 0 wide.
            width += visibleChildrenCount > 1 ? spacing * (visibleChildrenCount - 1) : 0;
            if(width > s.Width) width = s.Width;
            return new Size(width, height);
        }
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double ItemSpacing { get => (double)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public LayoutItemAlignment ItemAlignment { get => (LayoutItemAlignment)GetValue(ItemAlignmentProperty); set => SetValue(ItemAlignmentProperty, value); }
        /// <summary>
        /// Vertical, the default orientation, yields true here, while all arithmetic below is
        /// written for a row along X and Width.
        /// </summary>
        protected override bool InverseLayoutCore { get => Orientation != StackOrientation.Horizontal; }
        protected override Size MeasureCore(Size s) {
            return Measure(s, ItemSpacing, Children, MeasureChild);
        }
        protected override void ArrangeCore(Rect bounds) {
            // The visible children are copied once so that the index a strategy passes back
            // selects the same child whose sizes sit at that index in itemsSizes.
            List<VisualElement> visibleChildren = Children.Where(x => x.IsVisible).ToList();
            // Each DXSize bundles the size request, the max size request and the desired size.
            // Only Fill and FillUniform look beyond the desired part.
            List<DXSize> itemsSizes = visibleChildren.Select(it => new DXSize(GetSizeRequest(it), GetMaxSizeRequest(it), GetDesiredSize(it))).ToList();
            Arrange(ItemAlignment, bounds, itemsSizes, ItemSpacing, (i, r) => ArrangeChild(visibleChildren[i], r));
        }
        internal delegate void ArrangeDelegate(int childIndex, Rect r);
        /// <summary>
        /// An alignment value outside these seven cases leaves every child unarranged.
        /// </summary>
        internal static void Arrange(LayoutItemAlignment itemsAlignment, Rect bounds, IList<DXSize> itemsSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            switch(itemsAlignment) {
                case LayoutItemAlignment.Start:
                    ArrangeStart(bounds, itemsSizes.Select(it => it.Desired).ToList(), spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.Center:
                    ArrangeCenter(bounds, itemsSizes.Select(it => it.Desired).ToList(), spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.Fill:
                    ArrangeFill(bounds, itemsSizes, spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.FillUniform:
                    ArrangeFillUniform(bounds, itemsSizes, spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.SpaceAround:
                    ArrangeSpaceAround(bounds, itemsSizes.Select(it => it.Desired).ToList(), spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.SpaceBetween:
                    ArrangeSpaceBetween(bounds, itemsSizes.Select(it => it.Desired).ToList(), spacing, arrangeDelegate);
                    break;
                case LayoutItemAlignment.SpaceEvenly:
                    ArrangeSpaceEvenly(bounds, itemsSizes.Select(it => it.Desired).ToList(), spacing, arrangeDelegate);
                    break;
            }
        }
        /// <summary>
        /// Applies Inverse to the bounds and to every size, runs the row logic, then inverts each
        /// resulting rectangle back before the caller's delegate sees it.
        /// </summary>
        internal static void ArrangeInverse(LayoutItemAlignment itemsAlignment, Rect bounds, IList<DXSize> itemsSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            Arrange(itemsAlignment, bounds.Inverse(), itemsSizes.Select(x => x.Inverse()).ToList(), spacing, (i, r) => arrangeDelegate(i, r.Inverse()));
        }
        /// <summary>
        /// Children are packed from bounds.X at their desired widths and full bounds height.
        /// Overflow is not clipped. Example: widths 30 and 40 with spacing 10 give slots at X 0 and
        /// X 40.
        /// </summary>
        static void ArrangeStart(Rect bounds, IList<Size> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            for(int i = 0; i < childrenSizes.Count; i++) {
                double width = childrenSizes[i].Width;
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(width, bounds.Height)));
                xBoundsOffset += width + spacing;
            }
        }
        static void ArrangeCenter(Rect bounds, IList<Size> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            // Free width is what remains after the children and the gaps between them. Example:
            // bounds 200, widths 30 and 40, spacing 10 leave 120, so the row starts 60 in.
            double width = bounds.Width - childrenSizes.Sum(x => x.Width) - spacing * (childrenSizes.Count - 1);
            // When the children overflow, no shift is applied and the row starts at bounds.X, like
            // Start.
            if(width > 0) {
                xBoundsOffset += width / 2;
            }
            for(int i = 0; i < childrenSizes.Count; i++) {
                double itemWidth = childrenSizes[i].Width;
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing;
            }
        }
        static void ArrangeFillUniform(Rect bounds, IList<DXSize> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            // Only the gaps are removed here. SizeCalculator.Measure splits the rest using each
            // child's constrained size, and its result is read by child index, so it must yield
            // one width per child.
            double width = bounds.Width - spacing * (childrenSizes.Count - 1);
            List<double> sizes = SizeCalculator.Measure(childrenSizes.Select(x => x.ToConstrainedSize()), width).ToList();
            for(int i = 0; i < childrenSizes.Count; i++) {
                double itemWidth = sizes[i];
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing;
            }
        }
        static void ArrangeFill(Rect bounds, IList<DXSize> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            // Free width after desired sizes and gaps. If it is zero or negative, every extension
            // stays at the array's default 0 and children get exactly their desired width.
            double width = bounds.Width - spacing * (childrenSizes.Count - 1) - childrenSizes.Sum(x => x.Desired.Width);
            double[] widthExtension = new double[childrenSizes.Count];
            int arrangedSizes = 0;
            if(width > 0) {
                for(int i = 0; i < childrenSizes.Count; i++) {
                    // -1 marks a child whose extension is still undecided.
                    widthExtension[i] = -1;
                }
                for(int i = 0; i < childrenSizes.Count; i++) {
                    // A Request.Width other than -1 pins the child to its desired width, with an
                    // extension of 0.
                    if(childrenSizes[i].Request.Width != -1) {
                        widthExtension[i] = 0;
                        ++arrangedSizes;
                    }
                }
                // If every child has a request, the divisor is zero and step becomes infinity in
                // double arithmetic. No child remains at -1 in that case, so step is never used.
                double step = width / (childrenSizes.Count - arrangedSizes);
                for(int i = 0; i < childrenSizes.Count; i++) {
                    // After a cap the pass starts over, so children before it are checked against
                    // the larger share too.
                    double extension = childrenSizes[i].MaxRequest.Width - childrenSizes[i].Desired.Width;
                    // A child whose room to grow up to its max width is below the current share is
                    // capped at that room, and the rest is shared among the others. Example: free
                    // 150 over three children of desired 50 with max widths 60, 500 and 500 gives
                    // step 50. The first child is capped at 10, leaving 140 / 2 = 70 each, for
                    // final widths 60, 120 and 120.
                    if(extension < step && widthExtension[i] == -1) {
                        widthExtension[i] = extension;
                        ++arrangedSizes;
                        width -= extension;
                        step = width / (childrenSizes.Count - arrangedSizes);
                        i = -1;
                    }
                }
                // Every child not capped or pinned receives the final, equal share.
                for(int i = 0; i < childrenSizes.Count; i++) {
                    if(widthExtension[i] == -1) {
                        widthExtension[i] = step;
                    }
                }
            }
            for(int i = 0; i < childrenSizes.Count; i++) {
                double itemWidth = childrenSizes[i].Desired.Width + widthExtension[i];
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing;
            }
        }
        /// <summary>
        /// Half of each child's share of the free width goes on both sides of it, so inner gaps are
        /// twice the outer margins plus spacing. Example: bounds 200, widths 30 and 40, spacing 10
        /// give offset 30, with children at 30 and 130 and a 30 margin at the end.
        /// </summary>
        static void ArrangeSpaceAround(Rect bounds, IList<Size> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            double width = bounds.Width - spacing * (childrenSizes.Count - 1) - childrenSizes.Sum(it => it.Width);
            double offset = 0;
            if(width > 0) {
                offset = width / childrenSizes.Count / 2;
            }
            for(int i = 0; i < childrenSizes.Count; i++) {
                xBoundsOffset += offset;
                double itemWidth = childrenSizes[i].Width;
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing + offset;
            }
        }
        /// <summary>
        /// Leading margin, trailing margin and inner gaps all become spacing plus offset. Example:
        /// bounds 200, widths 30 and 40, spacing 10 leave 120, so offset is 100 / 3 and the first
        /// child starts at about 43.3.
        /// </summary>
        static void ArrangeSpaceEvenly(Rect bounds, IList<Size> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            double width = bounds.Width - spacing * (childrenSizes.Count - 1) - childrenSizes.Sum(it => it.Width);
            double offset = 0;
            // When the free width is positive but smaller than two spacings, the row is simply
            // centered with no extra gaps.
            if(width > 0 && width < 2 * spacing) {
                xBoundsOffset += width / 2;
            } else if(width > 0) {
                offset = (width - spacing * 2) / (childrenSizes.Count + 1);
                xBoundsOffset += spacing + offset;
            }
            for(int i = 0; i < childrenSizes.Count; i++) {
                double itemWidth = childrenSizes[i].Width;
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing + offset;
            }
        }
        /// <summary>
        /// The first child sits at bounds.X and the free width goes entirely into the inner gaps.
        /// Example: bounds 200, widths 30 and 40, spacing 10 give offset 120, so the second child
        /// spans 160 to 200.
        /// </summary>
        static void ArrangeSpaceBetween(Rect bounds, IList<Size> childrenSizes, double spacing, ArrangeDelegate arrangeDelegate) {
            double xBoundsOffset = bounds.X;
            double yBoundsOffset = bounds.Y;
            double width = bounds.Width - spacing * (childrenSizes.Count - 1) - childrenSizes.Sum(it => it.Width);
            double offset = 0;
            if(width > 0) {
                // With one child the divisor is zero and offset becomes infinity, but it is only
                // added after that child is placed, so the child stays at bounds.X.
                offset = width / (childrenSizes.Count - 1);
            }
            for(int i = 0; i < childrenSizes.Count; i++) {
                double itemWidth = childrenSizes[i].Width;
                arrangeDelegate(i, new Rect(new Point(xBoundsOffset, yBoundsOffset), new Size(itemWidth, bounds.Height)));
                xBoundsOffset += itemWidth + spacing + offset;
            }
        }
    }
}
