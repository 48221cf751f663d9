/*
 * Holds shared constants: string keys for sounds and events, and integer rates and caps that game
 * code reads.
 */
namespace SydaTia.Game
{
    public class Define
    {
        #region Audio
        public const string AD_SHOP_REWARD = "ShopReward";
        public const string BONUS_CLICKED = "BonusClicked";
        public const string BUZZ_STATE = "BuzzState";
        public const string ON_BITCOIN_CLICK = "CLICK_SOUND_401";
        public const string ON_PHONE_CLICK = "CLICK_SOUND_402";
        public const string ON_GOLD_CLICK = "CLICK_SOUND_403";
        public const string ON_CAR_CLICK = "CLICK_SOUND_404";
        public const string ON_SPIRIT_CLICK = "CLICK_SOUND_405";
        public const string ON_SEED_CLICK = "CLICK_SOUND_406";
        public const string ON_RELNAME_CLCK = "CLICK_SOUND_407";
        public const string ON_JADE_CLICK = "CLICK_SOUND_408";

        public const int MIN_WHEEL_CHANCE = 0;
        public const string CLICK_WHEEL_START = "ClickWheelStart";
        public const int WHEEL_COIN_RATE = 50;

        public const float BASE_SKIN_MULTY = 1f;

        /// <summary>
        /// BoxShowPanel wraps GameCtrl.S.BoxValueIndex at this value, so plain claims cycle it
        /// through 0 to 9.
        /// </summary>
        public const int SKIN_MAX_LVL = 10;

        public const int BONUS_COIN_RATE = 100;

        /// <summary>
        /// Box payout factor: base coin × 25 × box multiple × claim factor, e.g. 40 × 25 × 3 × 1 =
        /// 3000.
        /// </summary>
        public const int BOX_COIN_RATE = 25;

        public const int OFFINE_CONIN_RATE = 1;
        #endregion
    }
}
