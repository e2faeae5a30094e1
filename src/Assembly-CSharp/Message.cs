/// <summary>
/// Carries one dialog's type, texts, button captions and optional button callbacks.
/// </summary>
public class Message {
  
  public MessageType type;
  public string title;
  public string text;
  public string buttonYes;
  public string buttonNo;
  public string buttonLater;
  
  public OnButtonPressed onYesPressed;
  public OnButtonPressed onNoPressed;
  public OnButtonPressed onLaterPressed;

  public Message(){}
}
