/// <summary>
/// The type of a Base object.
/// </summary>
public enum EObjType {
}
