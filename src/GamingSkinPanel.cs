/*
 * Skin selection panel. On UI init it wires both close buttons and builds one GamingSkinItem row
 * per skin table entry by cloning a template into the scroll content. Opening the panel also opens
 * the engine mask panel as a dependent. Closing plays the hide animation, and the panel closes
 * itself once that completes.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class GamingSkinPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Button m_BtnCloseMask;
        
        [SerializeField]
        private GameObject m_ObjItemBase;
        
        [SerializeField]
        private ScrollRect m_Scroll;

        private List<GamingSkinItem> m_Items;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnCloseMask.onClick.AddListener(OnClickClose);
            LoadSkin();
        }

        void LoadSkin()
        {
            // Rows are built once at init, so their number follows the table count at that time.
            m_Items = new List<GamingSkinItem>();            
            for (int i = 0; i < TDSkinItemTable.count; i++)
            {
                GameObject go = GameObject.Instantiate(m_ObjItemBase);
                // The parent is assigned directly, so local z and scale are reset afterwards: z
                // becomes 0 and scale becomes 1.
                go.transform.parent = m_Scroll.content.transform;
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
                go.transform.localScale = Vector3.one;
                GamingSkinItem item = go.GetComponent<GamingSkinItem>();
                item.SetIndex(i);
                m_Items.Add(item);
            }
            // The template is hidden after cloning, so only the cloned rows show.
            m_ObjItemBase.SetActive(false);
        }
        
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // The back key is blocked from reaching other handlers and runs OnClickClaim instead
            // of closing the panel.
            OnClickClaim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        void OnClickClose()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        void OnClickClaim()
        {
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
            }
        }
    }
	
}
