/// <summary>
/// Ends a task operation; result 0 continues the script.
/// </summary>
public delegate void EventTaskFinish(int result);
