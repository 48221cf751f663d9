namespace Ixberex
{
    /// <summary>
    /// An action without arguments, bound to a key by MyActionHandler.
    /// </summary>
    public delegate void Run();
}

namespace SydaTia.Game
{
    /// <summary>
    /// The per-frame call that FunctionDelegate runs.
    /// </summary>
    public delegate void function();
}
