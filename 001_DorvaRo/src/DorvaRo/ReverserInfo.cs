namespace DorvaRo
{
    /// <summary>
    /// The member to sort by and the sort direction used by Reverser.
    /// </summary>
    public struct ReverserInfo
    {
        public enum Direction
        {
            ASC = 0,
            DESC = 1
        }

        public string name;
        public Direction direction;
    }
}
