using System;
using Microsoft.Maui;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// One item's length along a line: absolute, star or auto, never below Min nor above Max. An
	/// auto length is read from GetAutoLength when it is needed.
	/// </summary>
	public readonly struct ConstrainedSize {
		public ConstrainedSize(GridLength length, double min, double max, Func<double> getAutoLength) {
			Length = length;
			Min = min;
			Max = max;
			GetAutoLength = getAutoLength;
		}
		public GridLength Length { get; }
		public double Min { get; }
		public double Max { get; }
		public Func<double> GetAutoLength { get; }
		public double Clamp(double value) => Math.Max(Min, Math.Min(Max, value));
	}
}
