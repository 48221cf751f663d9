/*
 * Fills one wheel segment: a positive table amount shows WheelMgr's formatted reward for the id,
 * otherwise the titleIcon text; the sprite is looked up by desIcon.
 */
using System.Globalization;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class WheelObjBase : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtDes;
        [SerializeField]
        Image m_ImgIcon;
        public void UpdateUI(TDWheel tdWheel , WheelPanel panel)
        {
            // Invariant culture keeps decimal points parsing the same on every device locale.
            if (float.Parse(tdWheel.amount, CultureInfo.InvariantCulture) > 0)
            {
                m_TxtDes.text = StringHelper.FormatBigMoney(new BigInteger(TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(tdWheel.id)));
            }
            else
            {
                m_TxtDes.text = tdWheel.titleIcon;
            }
            m_ImgIcon.sprite = TMonoSingleton<GameplayMgr>.S.MainLoader.FindSprite("WheelSpritesData", tdWheel.desIcon);
        }
    }
}
