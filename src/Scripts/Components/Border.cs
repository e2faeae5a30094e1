/*
 * Shows a level pack's requirements as "Level N" and "Points N". For an unlocked pack it clears
 * both texts and deactivates the line and its own game object.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
    int lockedLevel;
    public TextMesh textLevel;
    public TextMesh textPoints;
    public GameObject line;

    public void SetLevelPack(LevelPack pack)
    {
        textLevel.text = "Level " + pack.MinPlayerLevel;
        textPoints.text = "Points " + pack.MinTotalPoints;

        if (!pack.Locked) {
            line.active = false;
            gameObject.active = false;
            textLevel.text = string.Empty;
            textPoints.text = string.Empty;
        }
    }
}
