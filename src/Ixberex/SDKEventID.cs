namespace Ixberex
{
    /// <summary>
    /// Event ids the SDK adapters send through EventSystem.
    /// </summary>
    public enum SDKEventID
    {
        OnFBLoginEvent,
        OnFBRefreshRankScoreEvent,
    }
}
