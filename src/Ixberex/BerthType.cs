namespace Ixberex
{
    /// <summary>
    /// Where an element of the pop-up message sits: above, on or below the middle.
    /// </summary>
    public enum BerthType
    {
        Top,
        Center,
        Bottom,
    }
}
