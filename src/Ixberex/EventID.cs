/*
 * Names the game events. Members are numbered from zero in the order listed, so inserting one
 * renumbers every member below it and changes the int that EventSystem handlers receive.
 */
namespace Ixberex
{
    /// <summary>
    /// Game event ids sent through EventSystem.
    /// </summary>
    public enum EventID
    {
        OnCoinsAdd,
        MoneyNotEnough,
        OnEXPAdd,
        AddWatchADCount,
        OnAddGroundLv,
        ShowWeaponId,
        WeaponOnlocl,
        SkillOnlock,
        OnFireAutoUnlock,
        OnFireManualUnlock,
        OnSkinLvlRefresh,
        OnSkinLvlChange,
        WheelChanceChanged,
        OnWheelPlay,
        OnWheelTimeCountDown,
        OnWheelTimeCountDownEnd,
    }
}
