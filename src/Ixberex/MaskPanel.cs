namespace Ixberex
{
    /// <summary>
    /// The backdrop that panels open below themselves (OpenDependPanel) to cover what lies
    /// behind; it closes with the last panel that depends on it.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
    }
}
