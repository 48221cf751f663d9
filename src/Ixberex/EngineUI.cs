namespace Ixberex
{
    /// <summary>
    /// Ids of the panels that belong to the framework itself.
    /// </summary>
    public enum EngineUI
    {
        MaskPanel = 1,
        FloatMessagePanel,
    }
}
