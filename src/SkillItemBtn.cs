/*
 * Drives one skill button through its locked, ready, active and cooldown states, shown by
 * switching the ad button, black overlay, cooldown overlay and lock image on or off. InitSkillData
 * restores the state from the saved skill data, and StartADSkill begins the active phase. Update
 * counts the time in each phase: when the active phase runs out it starts a cooldown of the
 * table's cold time, and when the cooldown ends it clears the saved cold time and shows the ready
 * state. Three flags set through UpdateItemBool select which phase Update runs. A SkillOnlock
 * event with a matching id resets the button to the ready look.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class SkillItemBtn : MonoBehaviour
    {
        public Image m_BlackImg;
        public Image m_UnlockImg;
        public Button adBtn;
        public Button ADBtn;
        public Image m_CdBlackImg;
        /// <summary>
        /// Index into both the saved skill list and the skill tables; InitSkillData must set it
        /// before the other methods use it.
        /// </summary>
        private int m_id;
        private bool m_IsEnterCd = false;
        private bool m_IsEnterContinued = false;
        private float m_SkillTime = 0;
        /// <summary>
        /// Seconds elapsed in the current phase, while m_SkillTime holds that phase's length.
        /// </summary>
        private float TimeCount = 0;
        private bool isEnterTime = false;
        public Button m_Button;
        public Button Button
        {
            get
            {
                return m_Button;
            }
        }
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register<EventID>(EventID.SkillOnlock, OnSkillOnlock);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.SkillOnlock, OnSkillOnlock);
        }

        private void OnSkillOnlock(int key, object[] param)
        {
            // The first parameter is expected to be a boxed int skill id.
            if (param.Length <= 0)
            {
                return;
            }
            if((int)param[0] == m_id)
            {
                // With all arguments at their defaults this hides every overlay, which is the
                // ready look.
                UpdateItemUI();
            }
        }

        public void InitSkillData(int id)
        {
            m_id = id;
            var skillData = DataClassHandler<GameData>.data.GetSkillDataList()[id];
            UpdateItemBool();
            if (skillData.GetIsOnlock() == 0)
            {//锁住了
                UpdateItemUI(false, true, false, true);
            }
            else
            {
                // The saved cold time is the number of seconds remaining. For example, a table
                // cold time of 30 with 12 remaining gives TimeCount 18, so the cooldown resumes
                // with 12 seconds left.
                if (skillData.GetColdTime() > 0)
                {
                    UpdateItemBool(true, true, false);
                    m_SkillTime = TDSkillTable.GetData(m_id).coldTime;
                    TimeCount = m_SkillTime - skillData.GetColdTime();
                    UpdateItemUI(true, true, true, false);
                }
                else
                {
                    UpdateItemUI();
                }
            }
        }

        public void StartADSkill()
        {
            UpdateItemBool(true, false, true);
            // The active duration comes from GameCtrl's list, not from the skill table.
            m_SkillTime = TMonoSingleton<GameCtrl>.S.SkillCDList[m_id];
            UpdateItemUI(false, true, false, false);
            StartSkillId();
            // On first use only, the free use is recorded and an event is logged; for skill 2 an
            // empty callback is also scheduled after 23 seconds.
            if(DataClassHandler<GameData>.data.GetSkillDataList()[m_id].GetFirstFree() <= 0)
            {
                DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetFirstFree();
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SkillGuide", m_id.ToString());
                if (m_id == 2)
                {
                    TMonoSingleton<Timer>.S.Post2Scale(ShowStarPanel, 23f);
                }
            }
        }
        private void Update()
        {
            if (isEnterTime&&m_BlackImg!=null)
            {
                TimeCount += Time.deltaTime;
                // A phase ends when the elapsed time strictly exceeds its length.
                if (TimeCount>m_SkillTime)
                {
                    if (m_IsEnterCd)
                    {
                        UpdateItemBool(false, false, false);
                        TimeCount = 0;
                        m_SkillTime = 0;
                        DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetColdTime(0);
                        UpdateItemUI();
                    }
                    // This check comes after the cooldown branch, which clears every flag, so a
                    // frame that ends the cooldown does not also enter this branch.
                    if (m_IsEnterContinued)
                    {
                        TimeCount = 0;   
                        m_SkillTime = TDSkillTable.GetData(m_id).coldTime;
                        UpdateItemBool(true, true, false);
                        m_BlackImg.fillAmount = 1;
                        UpdateItemUI(true, true, true);
                    }
                }
                else
                {
                    if (m_IsEnterCd)
                    {
                        // Each cooldown frame saves the remaining seconds so InitSkillData can
                        // resume the cooldown. The fill falls from 1 to 0; for example, a
                        // 30-second cooldown at TimeCount 15 gives 0.5.
                        ADBtn.gameObject.SetActive(true);
                        DataClassHandler<GameData>.data.GetSkillDataList()[m_id].SetColdTime(m_SkillTime - TimeCount);
                        m_CdBlackImg.fillAmount = 1- TimeCount / m_SkillTime;
                    }
                    if (m_IsEnterContinued)
                    {
                        // The active overlay drains in the same way over the active duration.
                        m_BlackImg.fillAmount = 1- TimeCount / m_SkillTime;
                    }
                }
            }
        }
        private void StartSkillId()
        {
            // Only ids 0 and 1 start a GameCtrl skill; id 2 and any other id do nothing here.
            switch (m_id)
            {
                case 0:
                    TMonoSingleton<GameCtrl>.S.Skill001();
                    break;
                case 1:
                    TMonoSingleton<GameCtrl>.S.Skill002();
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }
        private void ShowStarPanel(int h)
        {
        }

        /// <summary>
        /// Every element is set explicitly, so any argument that is left out hides that element.
        /// </summary>
        private void UpdateItemUI(bool adbtn=false, bool black=false, bool cd=false, bool unlock=false)
        {
            ADBtn.gameObject.SetActive(adbtn);
            m_BlackImg.gameObject.SetActive(black);
            m_UnlockImg.gameObject.SetActive(unlock);
            m_CdBlackImg.gameObject.SetActive(cd);
        }

        private void UpdateItemBool(bool enterTime = false, bool enterCd = false, bool enterContinued = false)
        {
            isEnterTime = enterTime;
            m_IsEnterCd = enterCd;
            m_IsEnterContinued = enterContinued;
        }
    }
}
