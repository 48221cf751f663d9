namespace Ixberex
{
    /// <summary>
    /// What a panel did with the back key: NOT_PROCESS hands it on to the panel below,
    /// PROCESS_AND_BLOCK stops it there.
    /// </summary>
    public enum BackKeyCodeResult
    {
        NOT_PROCESS,
        PROCESS_AND_BLOCK,
    }
}
