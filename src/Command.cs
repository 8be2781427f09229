/// <summary>
/// The three command kinds; IDLE comes first, so it is the default value.
/// </summary>
public enum Command {
    IDLE,
    PLACEBLOCK,
    SHOVELBLOCK,
}
