/// <summary>
/// Values of the "clicktype" report key. The report sends the name (ToString), not the number.
/// </summary>
public enum Clicktype
{
    IDOK,
    unlocked,
}
