/*
 * Closes itself on each open by handing CloseSelfPanel to the Timer singleton's Post2Scale with 5f
 * and 1, ignoring the callback's argument.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TopTipsPanel : AbstractPanel
    {
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            TMonoSingleton<Timer>.S.Post2Scale((v) =>
            {
                CloseSelfPanel();
            }, 5f, 1);
        }
    }
}
