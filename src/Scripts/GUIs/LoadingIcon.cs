/*
 * Switches on the renderers of the two assigned planes to show a loader.
 */
using UnityEngine;

public class LoadingIcon : MonoBehaviour
{
    public GameObject plane1;
    public GameObject plane2;

    public void showLoader(){
        plane1.renderer.enabled = true;
        plane2.renderer.enabled = true;
    }
}
