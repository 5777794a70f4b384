namespace DorvaRo
{
    /// <summary>
    /// Direction test of BFFocusNavigation: true when temp is a better target than the best found so
    /// far (iNode, null at first) for a move away from currentNode.
    /// </summary>
    public delegate bool FindHandle(BFFocusNavigation temp, BFFocusNavigation iNode, BFFocusNavigation currentNode);
}
