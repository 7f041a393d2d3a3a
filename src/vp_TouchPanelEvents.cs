/// <summary>
/// Delegate shapes for touch input: button actions with an optional hold flag, bindings, control
/// changes and touches.
/// </summary>
public delegate bool vp_TouchButtonActionEventHandler(string action, bool hold = false);
public delegate void vp_TouchButtonEventBinding();
public delegate void vp_TouchChangedEventBinding(vp_UIControl control);
public delegate void vp_TouchesEventHandler(vp_Touch touch);
