namespace DorvaRo
{
    /// <summary>
    /// Look of a BFButton: normal (dwell allowed), selected, or disabled.
    /// </summary>
    public enum ButtonState
    {
        normal = 0,
        selected = 1,
        disable = 2,
    }
}
