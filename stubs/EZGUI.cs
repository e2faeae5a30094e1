// Stand-in for the EZ GUI controls (an Asset Store package) as LevelUI uses them: text, colour, state and its name.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public Color color = Color.white;
	string text = string.Empty;

	public string Text {
		get { return text; }
		set { text = value; }
	}
}

public class UIButton : MonoBehaviour {
}

public class UIStateToggleBtn : MonoBehaviour {
	public string[] stateNames = { "On", "Off" };
	int state;

	public string StateName { get { return stateNames[state]; } }

	public void SetState(int s) { state = s; }
}
