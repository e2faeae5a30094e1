using UnityEngine;

// The script and its method that PlayerManager calls back when a level is done.
public class Callback {
	public Component comp;
	public string method;
	
	public Callback(Component comp, string method) {
		this.comp = comp;
		this.method = method;
	}
}
