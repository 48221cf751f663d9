using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        /// <summary>
        /// A sprite of a sprite set: the set is a folder under Resources/Sprites, the sprite a file in
        /// it, as "Sprites/WheelSpritesData/WheelCoin". Loaded once through ResMgr.
        /// </summary>
        public static Sprite FindSprite(this ResHolder.ResLoader loader, string spritesData, string spriteName)
        {
            return TMonoSingleton<ResMgr>.S.Load<Sprite>("Sprites/" + spritesData + "/" + spriteName);
        }
    }
}
