/*
 * Makes the object blink by playing its "blink" animation on layer 10 in Blend mode, first one
 * second after Start, then again after a random 1 to 3 seconds each time.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    float blinkTime;
    AnimationState blink;
    
    void Start ()
    {
        blink = animation["blink"];
        blink.layer = 10;
        blink.blendMode = AnimationBlendMode.Blend;
        blinkTime = Time.timeSinceLevelLoad + 1.0f;
    }
    
    void Update ()
    {
        if (blinkTime <= Time.timeSinceLevelLoad) {
            animation.Play("blink");
            blinkTime = Time.timeSinceLevelLoad + Random.Range(1.0f, 3.0f);
        }
    }
}
