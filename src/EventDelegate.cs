/// <summary>
/// An event handler; args are whatever the invoker passed.
/// </summary>
public delegate void EventDelegate(params object[] args);
