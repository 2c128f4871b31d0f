/// <summary>
/// Shared callback shapes: no arguments, one int, or one bool.
/// </summary>
public delegate void BaseDelegate();
public delegate void BaseIntDelegate(int value);
public delegate void BoolDelegate(bool value);
