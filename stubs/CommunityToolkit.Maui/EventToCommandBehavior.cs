// Stand-in for CommunityToolkit.Maui (CommunityToolkit.Maui.Behaviors.EventToCommandBehavior):
// subscribes to the named event of the element it is attached to and runs Command each time the
// event is raised. The behaviour shares the element's binding context, so Command can be bound.
using System.Reflection;
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : Behavior<VisualElement>
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public string EventName { get; set; }

    EventInfo eventInfo;
    Delegate handler;

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += OnElementBindingContextChanged;
        eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{bindable.GetType().Name} has no event {EventName}", nameof(EventName));
        var onEvent = GetType().GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
        handler = onEvent.CreateDelegate(eventInfo.EventHandlerType, this);
        eventInfo.AddEventHandler(bindable, handler);
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        eventInfo.RemoveEventHandler(bindable, handler);
        bindable.BindingContextChanged -= OnElementBindingContextChanged;
        base.OnDetachingFrom(bindable);
    }

    void OnElementBindingContextChanged(object sender, EventArgs e) => BindingContext = ((BindableObject)sender).BindingContext;

    void OnEvent(object sender, object eventArgs)
    {
        if (Command?.CanExecute(null) == true)
            Command.Execute(null);
    }
}
