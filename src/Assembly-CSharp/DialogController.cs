/*
 * Queues dialog messages and shows them one at a time through Unity's immediate-mode GUI. Callers
 * enqueue through AddMessage, Notify, Confirm, Ask or RateRequest. Update moves the next queued
 * message into the single current slot, but only while that slot is empty. OnGUI then draws a
 * window chosen by that message's type on every GUI pass. A button press in a window runs the
 * matching callback, if there is one, and clears the slot, so the next queued message appears on a
 * later Update; loading a level clears the current message but keeps the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogController : MonoBehaviour {

  public GameController gameController;

  [HideInInspector]
  public bool showMessages = true;

  /// <summary>
  /// The message on screen, or null when there is none; every window method reads it, and the
  /// button windows clear it on a press.
  /// </summary>
  private Message message;

  /// <summary>
  /// Non-generic queue of Message objects kept in enqueue order; entries wait here until the
  /// current slot is free.
  /// </summary>
  private Queue messages = new Queue();

  private GuiController gui;

  /// <summary>
  /// True from the Update that dequeues a message until a button press or a level load clears it,
  /// even while showMessages hides it.
  /// </summary>
  public bool IsShowingMessage {
    get { return message != null; }
  }

  void Start () {
    // Replaces any controller assigned in the inspector; gui is cached from it for the window
    // drawing methods.
    gameController = GameController.GetInstance();
    gui = gameController.gui;
  }
  
  // Update is called once per frame
  void Update () 
  { 
    // At most one message is taken per frame, and only when none is showing, so messages appear
    // strictly in enqueue order.
    if (message == null && messages.Count > 0) {
      message = messages.Dequeue() as Message;
    }
  }

  void OnLevelWasLoaded(int level) {
    // Only the shown message is dropped; queued ones remain, and the next one is dequeued on the
    // following Update.
    message = null;
  }

  void OnGUI () 
  {
    // Overwrite default GUI skin
    GUI.skin = gameController.gui.mainSkin;
    if (message != null && showMessages) {
      switch (message.type) {
        case MessageType.Notification:
          // NotifyWindow draws no button, so within this class a notification leaves the slot only
          // through OnLevelWasLoaded, and messages queued behind it wait until then.
          GUI.Window(1, new Rect(0, Scale.H(360), Screen.width, Scale.H(40)), NotifyWindow, string.Empty);
          break;
        case MessageType.Confirm:
          GUI.Window(2, new Rect(0, Scale.H(140), Screen.width, Scale.H(200)), ConfirmWindow, string.Empty);
          break;
        // Question2 and Question3 share window id 3; only one message is shown at a time, so the
        // ids never appear together.
        case MessageType.Question2:
          GUI.Window(3, new Rect(0, Scale.H(90), Screen.width, Scale.H(300)), Question2Window, string.Empty);
          break;
        case MessageType.Question3:
          GUI.Window(3, new Rect(0, Scale.H(90), Screen.width, Scale.H(300)), Question3Window, string.Empty);
          break;
      }
    }
  }
  
  void NotifyWindow(int windowId) {
    GUI.Box(new Rect(0, 0, Screen.width, Scale.H(40)), string.Empty);
    GUI.Label(new Rect(0, 0, Screen.width, Scale.H(40)), message.text, Scale.Style("Small", "Light", "Middle"));
    GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
  }
  
  void ConfirmWindow(int windowId) {
    GUI.Box(new Rect(0, 0, Screen.width, Scale.H(200)), string.Empty);
    GUI.Label(new Rect(0, 0, Screen.width, Scale.H(40)), message.title, Scale.Style("Big", "Bold", "Middle"));
    GUI.Label(new Rect(Scale.W(10), Scale.H(40), Scale.W(300), Scale.H(120)), message.text, Scale.Style("Small", "Light", "Middle"));

    // Ok
    if (GUI.Button(new Rect(0, Scale.H(160), Screen.width, Scale.H(40)), string.Empty, "BalkenButton")) {
      // A click clears the message without any callback. The return skips the rest of the window,
      // whose later lines read fields of the now-null message.
      message = null;
      return;
    } else {        
      // The button is drawn with an empty caption, and its text is laid over it as a styled label;
      // this runs only on passes where the button was not clicked.
      GUI.Label(new Rect(0, Scale.H(160), Screen.width, Scale.H(40)), message.buttonYes, Scale.Style("Big", "Light", "Middle"));
    }

    GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(160), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(199), gui.width, Scale.H(1)), gui.trennlinieWeiss);
  }

  void Question2Window(int windowId)
  {
    GUI.Box(new Rect(0, 0, Screen.width, Scale.H(300)), string.Empty);
    GUI.Label(new Rect(0, 0, Screen.width, Scale.H(40)), message.title, Scale.Style("Big", "Bold", "Middle"));
    GUI.Label(new Rect(Scale.W(10), Scale.H(40), Scale.W(300), Scale.H(160)), message.text, Scale.Style("Small", "Light", "Middle"));
    // option 1
    if (GUI.Button(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) { 
      // The callback runs before the slot is cleared, so inside it IsShowingMessage is still true,
      // and any message it enqueues is shown on a later Update.
      if (message.onYesPressed != null) {
        message.onYesPressed();
      }
      message = null;
      return;
    } else {        
      GUI.Label(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), message.buttonYes, Scale.Style("Big", "Light", "Middle"));
    }
    // option 2
    if (GUI.Button(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) { 
      if (message.onNoPressed != null) {
        message.onNoPressed();
      }
      message = null;
      return;
    } else {        
      GUI.Label(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), message.buttonNo, Scale.Style("Big", "Light", "Middle"));
    }

    // Separators sit at the bottom of the title row, at the top of each 40-high button row (220
    // and 260) and at 299, the bottom edge of the 300-high window.
    GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(220), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(260), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(299), gui.width, Scale.H(1)), gui.trennlinieWeiss);
  }
	
  /// <summary>
  /// Follows the same flow as Question2Window with a shorter text area (40 to 160) and three
  /// 40-high buttons at 180, 220 and 260, which fill the 300-high window to its bottom.
  /// </summary>
  void Question3Window(int windowId)
  {
    GUI.Box(new Rect(0, 0, Screen.width, Scale.H(300)), string.Empty);
    GUI.Label(new Rect(0, 0, Screen.width, Scale.H(40)), message.title, Scale.Style("Big", "Bold", "Middle"));
    GUI.Label(new Rect(Scale.W(10), Scale.H(40), Scale.W(300), Scale.H(120)), message.text, Scale.Style("Small", "Light", "Middle"));

    // option 1
    if (GUI.Button(new Rect(0, Scale.H(180), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {  
      if (message.onYesPressed != null) {
        message.onYesPressed();
      }
      message = null;
      return;
    } else {        
      GUI.Label(new Rect(0, Scale.H(180), gui.width, Scale.H(40)), message.buttonYes, Scale.Style("Big", "Light", "Middle"));
    }
	  // option 2
    if (GUI.Button(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {  
      if (message.onNoPressed != null) {
        message.onNoPressed();
      }
      message = null;
      return;
    } else {        
      GUI.Label(new Rect(0, Scale.H(220), gui.width, Scale.H(40)), message.buttonNo, Scale.Style("Big", "Light", "Middle"));
    }
    // option 3
    if (GUI.Button(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), string.Empty, "BalkenButton")) {  
      // The third option calls onLaterPressed; as with the other two options, a null callback
      // simply dismisses the message.
      if (message.onLaterPressed != null) {
        message.onLaterPressed();
      }
      message = null;
      return;
    } else {        
      GUI.Label(new Rect(0, Scale.H(260), gui.width, Scale.H(40)), message.buttonLater, Scale.Style("Big", "Light", "Middle"));
    }
	
    GUI.DrawTexture(new Rect(0, Scale.H(40), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(180), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(220), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(260), gui.width, Scale.H(1)), gui.trennlinieWeiss);
    GUI.DrawTexture(new Rect(0, Scale.H(299), gui.width, Scale.H(1)), gui.trennlinieWeiss);
  }
  /// <summary>
  /// Enqueues a caller-built message as it is; its type picks the window, and any of its callbacks
  /// may be null.
  /// </summary>
  public void AddMessage(Message msg) {
    messages.Enqueue(msg);
  }

  public void Notify(string text) {
    Message msg = new Message();
    msg.type = MessageType.Notification;
    msg.text = text;
    messages.Enqueue(msg);
  }

  public void Confirm(string text) {
    // The title is the localized text for "Notification".
    Confirm(Loca.Text("Notification"), text);
  }

  public void Confirm(string title, string text) {
    // Builds a one-button message whose OK button has no callback and only dismisses it.
    Message msg = new Message();
    msg.type = MessageType.Confirm;
    msg.title = title;
    msg.text = text;
    msg.buttonYes = Loca.Text("ok");
    messages.Enqueue(msg);
  }

  public void Ask(string title, string text, OnButtonPressed OnYes, OnButtonPressed OnNo) {
    // Either callback may be null; a null one still dismisses the dialog.
    Message msg = new Message();
    msg.type = MessageType.Question2;
    msg.title = title;
    msg.text = text;
    msg.buttonYes = Loca.Text("yes");
    msg.buttonNo = Loca.Text("no");
    msg.onYesPressed = OnYes;
    msg.onNoPressed = OnNo;
    messages.Enqueue(msg);
  }
  
  public void RateRequest(OnButtonPressed OnYes, OnButtonPressed OnNo, OnButtonPressed OnLater) {
    // Title, text and all three captions come from Loca.Text; the callbacks map to the three
    // buttons from top to bottom: yes, no, later.
    Message msg = new Message();
    msg.type = MessageType.Question3;
    msg.title = Loca.Text("rateRequestHeader");
    msg.text = Loca.Text("rateRequestText");
    msg.buttonYes = Loca.Text("rate");
    msg.buttonNo = Loca.Text("never rate");
    msg.buttonLater = Loca.Text("remind me");
    msg.onYesPressed = OnYes;
    msg.onNoPressed = OnNo;
    msg.onLaterPressed = OnLater;
    messages.Enqueue(msg);
  }
}
