/// <summary>
/// Lists four message kinds, valued 0 to 3 in declaration order.
/// </summary>
public enum MessageType {
  Notification,
  Confirm,
  Question2,
  Question3
}
