/// <summary>
/// Holds a challenge's id, level number and time as public fields.
/// </summary>
public class Challenge
{
    public string id;
    public int level;
    public float time;  

    public Challenge() {
    }
}
