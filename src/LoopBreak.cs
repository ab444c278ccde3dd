/// <summary>
/// Delegate type that takes no arguments and returns a bool.
/// </summary>
public delegate bool LoopBreak();
