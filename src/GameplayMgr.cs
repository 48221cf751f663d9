using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Hands the game's resource loader to whoever looks up art through GameExtensions.FindSprite.
    /// </summary>
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        public ResHolder.ResLoader MainLoader
        {
            get { return TSingleton<ResHolder>.S.loader; }
        }
    }
}
