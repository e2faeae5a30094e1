/*
 * Forwards each trigger entry to parent as an OnZoneEnter message with the collider.
 */
using UnityEngine; 

public class ActivationCollider : MonoBehaviour {
	public GameObject parent; //umschliesst
	
	void OnTriggerEnter (Collider other) {
		parent.SendMessage("OnZoneEnter", other);
	}
}
