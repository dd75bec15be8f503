/// <summary>
/// Callback through which an SDK reports an SdkEvent and its untyped payload.
/// </summary>
public delegate void SdkEventBack(SdkEvent sdkEvent, object data);
