namespace DorvaRo
{
    /// <summary>
    /// Axis along which a PopView opens: Vertical tweens the height, Horizontal the width.
    /// </summary>
    public enum PopTypeEnum
    {
        Vertical = 0,
        Horizontal = 1,
    }
}
