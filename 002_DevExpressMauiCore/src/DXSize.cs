/*
 * Holds request, maximum and desired sizes, and either swaps width and height in all three or
 * turns their widths into a ConstrainedSize.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core {
    record struct DXSize(Size Request, Size MaxRequest, Size Desired) {
        public DXSize Inverse() {
            return new DXSize(
                new Size(Request.Height, Request.Width),
                new Size(MaxRequest.Height, MaxRequest.Width),
                new Size(Desired.Height, Desired.Width)); 
        }
        public ConstrainedSize ToConstrainedSize() {
            // A lambda in a struct member cannot capture this, so it reads this copy, taken at
            // conversion time.
            DXSize self = this;
            // A request width of -1 maps to GridLength.Star; 120 gives GridLength(120).
            return new ConstrainedSize(Request.Width == -1 ? GridLength.Star : new GridLength(Request.Width), Desired.Width, MaxRequest.Width, () => self.Desired.Width);
        }
    }
}
