/*
 * Starts the object's "fly" animation once, when the component starts.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
    void Start()
    {
        animation.Play("fly");
    }
}
