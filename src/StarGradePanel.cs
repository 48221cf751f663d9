/*
 * Star-rating prompt: turning on any star toggle logs its index as a RateStar event and closes the
 * panel. Only index 4, the fifth toggle, also opens the market rate page.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class StarGradePanel : AbstractPanel
    {
        [SerializeField]
        private Toggle[] m_StarToggles = null;
        [SerializeField]
        private Button m_CloseBtn = null;
        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnUIInit()
        {
            m_CloseBtn.onClick.AddListener(OnClosePanel);
            for (int i = 0; i < m_StarToggles.Length; i++)
            {
                // Copied into a local so each listener keeps its own index instead of sharing the
                // loop variable.
                int index = i;
                m_StarToggles[i].onValueChanged.AddListener(
                    (bool isSelect) =>
                    {
                        // Toggles turning off are ignored.
                        if (isSelect)
                        {
                            ShowStar(index);
                        }
                    });
            }
        }

        private void ShowStar(int index)
        {
            DataAnalysisMgr.S.CustomEvent("RateStar", index.ToString());
            if(index == 4)
            {
                SocialMgr.S.OpenMarketRatePage();
            }
            OnClosePanel();
        }

        private void OnClosePanel()
        {
            this.CloseSelfPanel();
        }

    }
}
