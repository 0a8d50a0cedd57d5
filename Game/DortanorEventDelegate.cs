/// <summary>
/// Holds any method that takes one DortanorEvent and returns nothing.
/// </summary>
public delegate void DortanorEventDelegate(DortanorEvent evt);
