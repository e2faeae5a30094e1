/// <summary>
/// Three sound categories, ambient, rhythm and custom, valued 0 to 2.
/// </summary>
public enum SoundCat {
	Ambient,
	Rhythm,
	Custom
}
