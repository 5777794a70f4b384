/// <summary>
/// State handed to BFBaseHoverState.SetState.
/// </summary>
public enum SelectabelStateType
{
    Nomal = 0,
    Hover = 1,
    Disable = 2,
}
