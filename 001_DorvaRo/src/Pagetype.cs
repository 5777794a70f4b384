/// <summary>
/// Values of the "pagetype" report key. The report sends the name (ToString), not the number.
/// </summary>
public enum Pagetype
{
    popup,
    vdp_claritychg,
}
