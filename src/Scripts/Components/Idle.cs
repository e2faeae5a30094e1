/*
 * Starts the object's "idle" animation once, when the component starts.
 */
using UnityEngine;

public class Idle : MonoBehaviour {

    void Start()
    {
        animation.Play("idle");
    }

}
