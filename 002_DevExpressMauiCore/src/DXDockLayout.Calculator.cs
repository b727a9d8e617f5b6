/*
 * Sizes and places dock-layout children, given as pairs of child and Dock side. Measure sums the
 * width taken by Left/Right children and the height taken by Top/Bottom ones, offering each child
 * only the space left. Arrange walks the same order, cutting each slot off an edge of a shrinking
 * rectangle. Both enumerate children twice, once to count and once to iterate.
 */
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Maui.Core {
	public partial class DXDockLayout {
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static class Calculator {
			public static Size Measure<TChild>(Size s, double hSpacing, double vSpacing, Func<TChild, Size, Size> measure, IEnumerable<(TChild, Dock)> children) {
				// w and h hold the extent across each docking direction, while ww and hh hold the
				// width and height already used. Example: in 100x100 with hSpacing 10, a Left
				// child of 30x40 followed by a Top child of 50x20 gives ww 40 and h 40, then w
				// 40+50 = 90, so the result is 90x40.
				double w = 0, h = 0, ww = 0, hh = 0;
				// Subtracting 1 makes the last item's index equal itemsCount, so spacing is added
				// only between children and never after the last one.
				int itemsCount = children.Count() - 1;
				bool isSingle = itemsCount == 0;
				int index = 0;
				foreach(var x in children) {
					var available = new Size(Math.Max(0, s.Width - ww), Math.Max(0, s.Height - hh));
					var req = measure(x.Item1, available);
					bool isLast = index == itemsCount;
					switch(x.Item2) {
						case Dock.Left:
						case Dock.Right: {
							ww += req.Width;
							if(!isSingle && !isLast)
								ww += hSpacing;
							h = Math.Max(h, hh + req.Height);
							break;
						}
						case Dock.Top:
						case Dock.Bottom: {
							hh += req.Height;
							if(!isSingle && !isLast)
								hh += vSpacing;
							w = Math.Max(w, ww + req.Width);
							break;
						}
					}
					index++;
				}
				w = Math.Max(w, ww);
				h = Math.Max(h, hh);
				if(w > s.Width) w = s.Width;
				if(h > s.Height) h = s.Height;
				return new Size(w, h);
			}
			public static void Arrange<TChild>(Point p, Size s, double hSpacing, double vSpacing, bool stretchLastChild, Func<TChild, Size> getDesiredSize, Action<TChild, Point, Size> arrange, IEnumerable<(TChild, Dock)> children) {
				double l = 0, t = 0, r = 0, b = 0;
				int itemsCount = children.Count() - 1;
				bool isSingle = itemsCount == 0;
				int index = 0;
				foreach(var x in children) {
					var req = getDesiredSize(x.Item1);
					var main = new Point(l, t);
					// This is the remaining rectangle; with stretchLastChild set, the last child
					// skips the switch and fills all of it.
					var area = new Size(Math.Max(0, s.Width - (l + r)), Math.Max(0, s.Height - (t + b)));
					bool isLast = index == itemsCount;
					if(!(stretchLastChild && isLast))
						switch(x.Item2) {
							case Dock.Left: {
								l += req.Width;
								if(!isSingle && !isLast)
									l += hSpacing;
								area.Width = req.Width;
								break;
							}
							case Dock.Right: {
								r += req.Width;
								main.X = Math.Max(0, s.Width - r);
								if(!isSingle && !isLast)
									r += hSpacing;
								area.Width = req.Width;
								break;
							}
							case Dock.Top: {
								t += req.Height;
								if(!isSingle && !isLast)
									t += vSpacing;
								area.Height = req.Height;
								break;
							}
							case Dock.Bottom: {
								b += req.Height;
								main.Y = Math.Max(0, s.Height - b);
								if(!isSingle && !isLast)
									b += vSpacing;
								area.Height = req.Height;
								break;
							}
						}
					main.X += p.X;
					main.Y += p.Y;
					arrange(x.Item1, main, area);
					index++;
				}
			}
		}
	}
}
