/*
 * Hosts a MAUI view's native children on Android and hands measure and arrange to the MauiMeasure
 * and MauiArrange callbacks, which work in device-independent units while Android works in pixels.
 * It paints its own rounded background and border through drawables installed as Background. These
 * are rebuilt lazily in DispatchDraw whenever invalidateBackgroundLayer is set, and children are
 * clipped to the area inside the border. Press and release callbacks fire directly from touch
 * events. Tap, long-press, double-tap, pan and swipe go through a DXGestureDetector that is
 * created when one of those callbacks is first assigned.
 */
using System;
using Android.Views;
using Android.Graphics;
using Microsoft.Maui;
using Android.Content;
using DevExpress.Maui.Core.Internal;
using GestureStatus = Microsoft.Maui.GestureStatus;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;
using MauiPlatformExtensions = Microsoft.Maui.Platform;
using Android.Graphics.Drawables;
using DevExpress.Maui.Core.Internal.Gestures;
using static DevExpress.Maui.Core.Internal.DXBrushConnector;
using Microsoft.Maui.Platform;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Layouts;

namespace DevExpress.Maui.Core.Android.Internal {
    public class PView : ViewGroup, DXViewBaseHandler.IPView, IDXPanAndSwipeGestureOwner {
        global::Android.Graphics.Color borderColor;
        Thickness borderThickness;
        CornerRadius cornerRadius;
        Action<Point> mauiTap;
        Action<Point> mauiLongTap;
        Action<Point> mauiDoubleTap;
        Action<Point> mauiTapPressed;
        Action<Point> mauiTapReleased;
        Action<Point, GestureStatus> mauiPan;
        Action<Microsoft.Maui.SwipeDirection> mauiSwipe;

        /// <summary>
        /// userInteractionEnabled is fixed at construction and decides whether DispatchTouchEvent
        /// claims touches for the gesture callbacks.
        /// </summary>
        public PView(Context context, bool userInteractionEnabled) : base(context) {
            Context = context;
            this.userInteractionEnabled = userInteractionEnabled;
        }


        public Func<double, double, Microsoft.Maui.Graphics.Size> MauiMeasure { get; set; }
        public Action<Rect> MauiArrange { get; set; }
        /// <summary>
        /// Each gesture setter calls UpdateGestureSubscription, but only Tap, LongTap, DoubleTap,
        /// Pan or Swipe cause the detector to be created; TapPressed and TapReleased are raised
        /// from OnTouchEvent and need no detector.
        /// </summary>
        public Action<Point> MauiTap { get { return mauiTap; } set { mauiTap = value; UpdateGestureSubscription(); } }
        public Action<Point> MauiLongTap { get { return mauiLongTap; } set { mauiLongTap = value; UpdateGestureSubscription(); } }

        public Action<Point> MauiDoubleTap { get { return mauiDoubleTap; } set { mauiDoubleTap = value; UpdateGestureSubscription(); } }
        public Action<Point> MauiTapPressed { get { return mauiTapPressed; } set { mauiTapPressed = value; UpdateGestureSubscription(); } }
        public Action<Point> MauiTapReleased { get { return mauiTapReleased; } set { mauiTapReleased = value; UpdateGestureSubscription(); } }

        public Action<Point, GestureStatus> MauiPan { get { return mauiPan; } set { mauiPan = value; UpdateGestureSubscription(); } }
        public Action<Microsoft.Maui.SwipeDirection> MauiSwipe { get { return mauiSwipe; } set { mauiSwipe = value; UpdateGestureSubscription(); } }

        bool isClippedToBounds = true;
        public bool IsClippedToBounds {
            get {
                return isClippedToBounds;
            }
            set {
                SetPropertyHelper.Set(ref isClippedToBounds, value, OnIsClippedToBoundsChanged);
            }
        }
        public global::Android.Graphics.Color BorderColor {
            get {
                return borderColor;
            }
            set {
                SetPropertyHelper.Set(ref borderColor, value, InvalidateBackgroundDrawable);
            }
        }
        public Thickness BorderThickness {
            get { return borderThickness; }
            set {
                SetPropertyHelper.Set(ref borderThickness, value.Max(0), InvalidateBackgroundDrawable);
            }
        }
        public CornerRadius CornerRadius {
            get {
                return cornerRadius;
            }
            set {
                SetPropertyHelper.Set(ref cornerRadius, value.Max(0), InvalidateBackgroundDrawable);
            }
        }
        ColorOrBrush backgroundBrush = ColorOrBrush.Empty;
        public ColorOrBrush BackgroundBrush {
            get { return backgroundBrush; }
            set {
                SetPropertyHelper.Set(ref backgroundBrush, value, OnActualBackgroundChanged);
            }
        }

        /// <summary>
        /// A null MAUI color becomes the default Android color, whose ARGB value is all zero, so it
        /// is fully transparent.
        /// </summary>
        Microsoft.Maui.Graphics.Color DXViewBaseHandler.IPView.BorderColor { set { BorderColor = value?.ToPlatform() ?? default(global::Android.Graphics.Color); } }

        public Context Context { get; private set; }

        /// <summary>
        /// Starts true so the first DispatchDraw installs a Background; without that, nothing would
        /// draw the fill or the border.
        /// </summary>
        bool invalidateBackgroundLayer = true;

        /// <summary>
        /// Converts both measure specs to device-independent constraints and asks MauiMeasure for a
        /// size. The parent's size is kept where the spec is Exactly, and the result is converted
        /// back to pixels and floored at MinimumWidth and MinimumHeight. At density 2, an AtMost
        /// 400 px width with MauiMeasure returning 120 gives 240 px, while an Exactly 400 px width
        /// stays 400 px. The int casts truncate fractional pixels.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            // Applied here because the parent may still have been null when clipping was turned
            // off.
            UpdateParentClipToBounds();

            double widthConstraint = widthMeasureSpec.ToDouble(Context);
            double heightConstraint = heightMeasureSpec.ToDouble(Context);

            MeasureSpecMode widthSpecMode = MeasureSpec.GetMode(widthMeasureSpec);
            MeasureSpecMode heightSpecMode = MeasureSpec.GetMode(heightMeasureSpec);

            Size measure = MauiMeasure?.Invoke(widthConstraint, heightConstraint) ?? Size.Zero;

            double width = widthSpecMode == MeasureSpecMode.Exactly ? widthConstraint : measure.Width;
            double height = heightSpecMode == MeasureSpecMode.Exactly ? heightConstraint : measure.Height;
            float widthPixels = Context.ToPixels(width);
            float heightPixels = Context.ToPixels(height);

            widthPixels = Math.Max((float)MinimumWidth, widthPixels);
            heightPixels = Math.Max((float)MinimumHeight, heightPixels);
            SetMeasuredDimension((int)widthPixels, (int)heightPixels);
        }

        /// <summary>
        /// l, t, r and b are pixel edges relative to the parent; they are turned into a MAUI
        /// rectangle in device-independent units before MauiArrange receives them.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            Rect rect = Context.ToCrossPlatformRectInReferenceFrame(l, t, r, b);
            MauiArrange?.Invoke(rect);
        }


        bool invalidateParent;
        protected override void DispatchDraw(Canvas canvas) {
            // The background layer is rebuilt first so that Background is current when its bounds
            // are used to clip the children drawn by base.DispatchDraw.
            UpdateBackgroundLayer();
            if(IsClippedToBounds && Background != null) {
                // Clips to the rounded rectangle inside the border, so children cannot paint over
                // the border or the rounded corners.
                DrawClip(canvas, Background.Bounds);
            }

            base.DispatchDraw(canvas);
        }

        public override bool DispatchTouchEvent(MotionEvent e) {
            bool handled = base.DispatchTouchEvent(e);
            // With interaction enabled, any assigned gesture callback makes this view report the
            // event as handled; on Android, a view that does not accept the Down event gets none
            // of the rest of that gesture.
            bool userInput = MauiTap != null || MauiTapPressed != null || MauiTapReleased != null || MauiLongTap != null || MauiDoubleTap != null || MauiPan != null || MauiSwipe != null;
            return handled || (userInput && userInteractionEnabled);
        }

        public override bool OnTouchEvent(MotionEvent e) {
            Microsoft.Maui.Graphics.Point point = Context.ToMauiPosition(e);
            switch(e.Action) {
                case MotionEventActions.Down:
                    MauiTapPressed?.Invoke(point);
                    break;
                case MotionEventActions.Up:
                // Cancel is treated like Up, so a press that is cancelled, for example when a
                // parent intercepts the touch, still raises MauiTapReleased.
                case MotionEventActions.Cancel:
                    MauiTapReleased?.Invoke(point);
                    break;
            }

            // The non-short-circuit | makes base.OnTouchEvent run even when the detector has
            // already consumed the event.
            return (gestureDetector?.OnTouchEvent(e) ?? false) | base.OnTouchEvent(e);
        }

        GestureListener gestureListener;
        DXGestureDetector gestureDetector;

        readonly bool userInteractionEnabled;

        /// <summary>
        /// The detector is created at most once. Later assignments, including setting callbacks
        /// back to null, leave it in place, and the listener null-checks each callback when it
        /// fires.
        /// </summary>
        void UpdateGestureSubscription() {
            if(gestureDetector != null)
                return;
            if(MauiTap != null || MauiLongTap != null || MauiDoubleTap != null || MauiPan != null || MauiSwipe != null) {
                gestureListener = new GestureListener(this);
                gestureDetector = new DXGestureDetector(Context, gestureListener);
            }
        }

        /// <summary>
        /// Clips the canvas to the inner border rectangle before drawing the brush, so the brush
        /// fill stays inside the border and the rounded corners.
        /// </summary>
        class BackgroundBrushDrawable : LayerDrawable {
            readonly PView owner;

            public BackgroundBrushDrawable(PView owner, Drawable[] layers) : base(layers) {
                this.owner = owner;
            }

            public override void Draw(Canvas canvas) {
                owner.DrawClip(canvas, Bounds);
                base.Draw(canvas);
            }
        }

        /// <summary>
        /// Draws the solid fill and the border ring by calling back into the owner on every draw,
        /// so changes to color, thickness or radius appear after a plain invalidate without
        /// rebuilding the drawable.
        /// </summary>
        class BorderDrawable : ColorDrawable {
            readonly PView owner;

            public BorderDrawable(PView owner) {
                this.owner = owner;
            }

            public override void Draw(Canvas canvas) {
                base.Draw(canvas);
                owner.DrawBackground(canvas, Bounds);
            }
        }

        class GestureListener : DXPanAndSwipeGestureListener {
            readonly PView owner;

            public GestureListener(PView owner) : base(owner.Context, owner) {
                this.owner = owner;
            }

            public override bool OnSingleTapUp(MotionEvent e) {
                owner.MauiTap?.Invoke(owner.Context.ToMauiPosition(e));
                return base.OnSingleTapUp(e);
            }
            public override void OnLongPress(MotionEvent e) {
                owner.MauiLongTap?.Invoke(owner.Context.ToMauiPosition(e));
                base.OnLongPress(e);
            }
            public override bool OnDoubleTap(MotionEvent e) {
                owner.MauiDoubleTap?.Invoke(owner.Context.ToMauiPosition(e));
                return base.OnDoubleTap(e);
            }
        }

        /// <summary>
        /// Builds a fresh path on each call and clips to the inner rectangle, which is the bounds
        /// minus BorderThickness with the corner radii shrunk to match.
        /// </summary>
        void DrawClip(Canvas canvas, global::Android.Graphics.Rect bounds) {
            Path path = new Path();
            AddInnerRect(path, bounds, true);
            canvas.ClipPath(path);
        }

        void DrawBackground(Canvas canvas, global::Android.Graphics.Rect bounds) {
            ColorOrBrush background = BackgroundBrush;
            // Solid colors are filled here; a brush is drawn instead by BackgroundBrushDrawable,
            // which is layered above this one.
            if(!background.IsBrush) {
                Paint paint = new Paint();
                paint.Color = BackgroundBrush.ToPlatformColor();
                paint.SetStyle(Paint.Style.Fill);
                paint.AntiAlias = true;
                Path path = new Path();
                AddInnerRect(path, bounds, true);
                canvas.DrawPath(path, paint);
            }
            if(BorderThickness.HorizontalThickness > 0 || BorderThickness.VerticalThickness > 0) {
                Paint paint = new Paint();
                paint.Color = BorderColor;
                paint.SetStyle(Paint.Style.Fill);
                paint.AntiAlias = true;
                Path path = new Path();
                // The outer rectangle is added clockwise and the inner one counter-clockwise, so
                // under the path's default winding fill they cancel inside and only the ring
                // between them is painted.
                AddOuterRect(path, bounds, true);
                AddInnerRect(path, bounds, false);
                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// The rectangle starts at 0,0 and spans the bounds' size, and the radii array holds an x,y
        /// pair per corner in top-left, top-right, bottom-right, bottom-left order.
        /// </summary>
        void AddOuterRect(Path path, global::Android.Graphics.Rect bounds, bool clockwise) {
            var ptlbr = Context.ToPixelsCornerRadius(CornerRadius);

            path.AddRoundRect(new RectF(0, 0, bounds.Width(), bounds.Height()), [ptlbr.topLeft, ptlbr.topLeft, ptlbr.topRight, ptlbr.topRight, ptlbr.bottomRight, ptlbr.bottomRight, ptlbr.bottomLeft, ptlbr.bottomLeft], clockwise ? Path.Direction.Cw : Path.Direction.Ccw);
        }
        /// <summary>
        /// Insets the bounds by the border thickness in pixels, clamping right and bottom so the
        /// rectangle never inverts when the border is thicker than the view. Each inner radius is
        /// the outer radius minus the adjacent border width, floored at zero; an outer top-left
        /// radius of 10 px with left 4 and top 2 gives radii 6 and 8.
        /// </summary>
        void AddInnerRect(Path path, global::Android.Graphics.Rect bounds, bool clockwise) {
            var ptlbr = Context.ToPixelsThickness(BorderThickness);
            var ptlbrR = Context.ToPixelsCornerRadius(CornerRadius);

            path.AddRoundRect(new RectF(ptlbr.left, ptlbr.top, Math.Max(ptlbr.left, bounds.Width() - ptlbr.right), Math.Max(ptlbr.top, bounds.Height() - ptlbr.bottom)), [(float)Math.Max(0, ptlbrR.topLeft - ptlbr.left), (float)Math.Max(0, ptlbrR.topLeft - ptlbr.top),
                (float)Math.Max(0, ptlbrR.topRight - ptlbr.right), (float)Math.Max(0, ptlbrR.topRight - ptlbr.top),
                (float)Math.Max(0, ptlbrR.bottomRight - ptlbr.right), (float)Math.Max(0, ptlbrR.bottomRight - ptlbr.bottom),
                (float)Math.Max(0, ptlbrR.bottomLeft - ptlbr.left), (float)Math.Max(0, ptlbrR.bottomLeft - ptlbr.bottom)], clockwise ? Path.Direction.Cw : Path.Direction.Ccw);
        }

        /// <summary>
        /// A solid color is read at draw time, so a redraw is enough. If either the old or the new
        /// value is a brush, the layer must be rebuilt, because the brush drawable is created from
        /// the brush when the layer is built.
        /// </summary>
        void OnActualBackgroundChanged(ColorOrBrush ov, ColorOrBrush nv) {
            InvalidateBackgroundDrawable();
            if(ov.IsBrush || nv.IsBrush)
                InvalidateBackgroundLayer();
        }
        /// <summary>
        /// Turning clipping off disables child clipping on this view and on its parent, though the
        /// parent may only be handled later in OnMeasure; after that the background is redrawn and
        /// the layer rebuilt.
        /// </summary>
        void OnIsClippedToBoundsChanged() {
            if(!IsClippedToBounds)
                SetClipChildren(false);
            InvalidateParentClipToBounds();
            UpdateParentClipToBounds();
            InvalidateBackgroundDrawable();
            InvalidateBackgroundLayer();
        }

        void InvalidateBackgroundDrawable() {
            if(Background != null)
                InvalidateDrawable(Background);
        }
        void InvalidateBackgroundLayer() {
            invalidateBackgroundLayer = true;
            Invalidate();
        }
        /// <summary>
        /// Replaces Background only when the flag is set. With a brush, a LayerDrawable stacks
        /// BorderDrawable at the bottom and BackgroundBrushDrawable on top; otherwise
        /// BorderDrawable alone draws both the fill and the border.
        /// </summary>
        void UpdateBackgroundLayer() {
            if(!invalidateBackgroundLayer)
                return;
            invalidateBackgroundLayer = false;
            if(BackgroundBrush.IsBrush) {
                var bgBrushDrawable = BackgroundBrush.ToPlatformBrush(Context);
                var backgroundBrushDrawable = new BackgroundBrushDrawable(this, [bgBrushDrawable]);
                var borderDrawable = new BorderDrawable(this);
                LayerDrawable layerDrawable = new LayerDrawable([borderDrawable, backgroundBrushDrawable]);
                Background = layerDrawable;
            } else {
                var borderDrawable = new BorderDrawable(this);
                Background = borderDrawable;
            }
        }

        void InvalidateParentClipToBounds() {
            if(!IsClippedToBounds)
                invalidateParent = true;
        }
        /// <summary>
        /// Waits until a parent exists; only a ViewGroup parent has its child clipping turned off,
        /// but the flag is cleared either way.
        /// </summary>
        void UpdateParentClipToBounds() {
            if(!invalidateParent || Parent == null)
                return;
            invalidateParent = false;
            if(Parent is ViewGroup viewGroup)
                viewGroup.SetClipChildren(false);
        }

        /// <summary>
        /// These IPView members forward child management straight to the ViewGroup APIs.
        /// </summary>
        void DXViewBaseHandler.IPView.AddChild(global::Android.Views.View child, int index) {
            AddView(child, index);
        }

        int DXViewBaseHandler.IPView.IndexOfChild(global::Android.Views.View child) {
            return IndexOfChild(child);
        }

        void DXViewBaseHandler.IPView.RemoveChildAt(int index) {
            RemoveViewAt(index);
        }

        void DXViewBaseHandler.IPView.RemoveChild(global::Android.Views.View child) {
            RemoveView(child);
        }

        void DXViewBaseHandler.IPView.ClearChildren() {
            RemoveAllViews();
        }
    }
}
