/// <summary>
/// Sound categories with explicit values: NONE 0, MUSIC 1, SOUND 2.
/// </summary>
public enum enmSoundType {
    NONE = 0,
    MUSIC = 1,
    SOUND = 2,
}
