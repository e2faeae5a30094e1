/*
 * Draws an editor-only icon at this object's position in the Scene view.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour {

void OnDrawGizmos () {
    Gizmos.DrawIcon(transform.position, "movingpoint.png");
}

}
