/*
 * Frame subclass that hides the inherited float CornerRadius with a CornerRadius-typed bindable
 * property of its own, and sets the inherited radius to zero when constructed.
 */
using Microsoft.Maui.Controls;

namespace VelroDex.Controls;

public class CustomFrame : Frame
{
    public CustomFrame()
    {
        base.CornerRadius = 0;
    }

    public static readonly BindableProperty CornerRadiusProperty =
    BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(CustomFrame));

    public new CornerRadius CornerRadius
    {
        get => (CornerRadius)GetValue(CornerRadiusProperty);
        set
        {
            // Assigning the value already held returns here, so no store and no change
            // notification happen.
            if (CornerRadius == value)
            {
                return;
            }
            SetValue(CornerRadiusProperty, value);
            OnPropertyChanged(nameof(CornerRadius));
        }
    }
}
