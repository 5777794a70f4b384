/// <summary>
/// Keys of a report message. The report sends the name (ToString), not the number.
/// </summary>
public enum ReportType
{
    etype,
    clicktype,
    pagetype,
    tpos,
}

/// <summary>
/// Values of the "etype" report key. The report sends the name (ToString), not the number.
/// </summary>
public enum Etype
{
    click,
    whitelist,
}
