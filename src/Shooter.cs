using System.Collections.Generic;
using System.Globalization;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The gun beside the field. A tap fires a cut at the tapped ground point with the tap power,
    /// and once automatic fire is unlocked a cut flies at random grass every AUTO_FIRE_CD seconds
    /// with the automatic power. Both spend shots; with none left, or while IsUIStop, it holds
    /// fire. Skills fire through FireAt without spending shots. Spent cut models are kept for
    /// reuse.
    /// </summary>
    public class Shooter : MonoBehaviour
    {
        public const int MAX_COUNT = 250;
        private const float AUTO_FIRE_CD = 1f;
        private const float CUT_SPEED = 8f;
        private const float CUT_RADIUS = 0.2125f;

        [SerializeField]
        private GameObject m_CutTemplate;
        [SerializeField]
        private Transform m_FirePoint;
        [SerializeField]
        private Transform m_Weapons;

        public int LastCount;
        public bool IsUIStop;

        private int m_WeaponId;
        private float m_PowerRate = 1f;
        private float m_LastAutoFire;
        private NewGamingPanel m_Panel;
        private List<cut> m_Flying = new List<cut>();
        private Dictionary<cut, float> m_EndTime = new Dictionary<cut, float>();
        private List<GameObject> m_FreeModels = new List<GameObject>();

        private void Start()
        {
            LastCount = DataClassHandler<GameData>.data.GetShooterCount();
            SetWeapon(DataClassHandler<GameData>.data.GetWeaponId());
        }

        private void Update()
        {
            LinkPanel();
            if (!IsUIStop && LastCount > 0 && TMonoSingleton<GameCtrl>.S.IsCanUpdate)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    TapFire(Input.mousePosition);
                }
                if (DataClassHandler<GameData>.data.fireAutomaticData.IsUnlock && Time.time - m_LastAutoFire >= AUTO_FIRE_CD)
                {
                    m_LastAutoFire = Time.time;
                    AutoFire();
                }
            }
            UpdateCuts();
        }

        /// <summary>
        /// The gaming panel shows the shots and asks for a refill through MainShooter, so the
        /// shooter hands itself over once the panel is open.
        /// </summary>
        private void LinkPanel()
        {
            if (m_Panel != null)
            {
                return;
            }
            m_Panel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            if (m_Panel != null)
            {
                m_Panel.MainShooter = this;
            }
        }

        /// <summary>
        /// Aims at the point where the ray under the tap meets the ground (y = 0).
        /// </summary>
        private void TapFire(Vector3 screenPos)
        {
            Ray ray = Camera.main.ScreenPointToRay(screenPos);
            Vector3 target = ray.GetPoint(-ray.origin.y / ray.direction.y);
            int power = TDManualStrengthTable.GetData(DataClassHandler<GameData>.data.fireManualData.FireManLv).strength;
            FireAt(target, false, (int)(power * m_PowerRate), CUT_RADIUS, true);
            UseShot();
        }

        private void AutoFire()
        {
            Transform grass = TMonoSingleton<GameCtrl>.S.GrassRoot.transform;
            if (grass.childCount <= 0)
            {
                return;
            }
            Vector3 target = grass.GetChild(Random.Range(0, grass.childCount)).position;
            int power = TDAutoStrengthTable.GetData(DataClassHandler<GameData>.data.fireAutomaticData.FireAutoLv).strength;
            FireAt(target, false, (int)(power * m_PowerRate), CUT_RADIUS);
            UseShot();
        }

        private void UseShot()
        {
            LastCount--;
            DataClassHandler<GameData>.data.SetShooterCount(LastCount);
            if (m_Panel != null)
            {
                m_Panel.ShowShooterCount(LastCount);
            }
        }

        /// <summary>
        /// Sends a cut from the fire point flat toward target; it is put back a little after
        /// passing it if its power has not run out first.
        /// </summary>
        public void FireAt(Vector3 target, bool allCut, int power, float radius, bool isMain = false)
        {
            Vector3 from = m_FirePoint.position;
            target.y = from.y;
            GameObject model;
            if (m_FreeModels.Count > 0)
            {
                model = m_FreeModels[m_FreeModels.Count - 1];
                m_FreeModels.RemoveAt(m_FreeModels.Count - 1);
            }
            else
            {
                model = Object.Instantiate(m_CutTemplate);
            }
            ShowWeapon(model.transform);
            model.SetActive(true);
            int effectIndex = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).effectIndex;
            cut c = new cut(allCut, effectIndex, model, m_WeaponId.ToString(), this, power, isMain, from);
            c.R = radius;
            c.Rig.velocity = (target - from).normalized * CUT_SPEED;
            m_Flying.Add(c);
            m_EndTime[c] = Time.time + Vector3.Distance(from, target) / CUT_SPEED + 0.2f;
        }

        private void UpdateCuts()
        {
            cut[] flying = m_Flying.ToArray();
            for (int i = 0; i < flying.Length; i++)
            {
                flying[i].CheckUpdate();
                if (m_EndTime.ContainsKey(flying[i]) && Time.time >= m_EndTime[flying[i]])
                {
                    flying[i].Stop();
                }
            }
        }

        /// <summary>
        /// Called by a cut as it stops; its model waits for the next shot.
        /// </summary>
        public void ReBack(cut c)
        {
            m_Flying.Remove(c);
            m_EndTime.Remove(c);
            m_FreeModels.Add(c.m_Model);
        }

        /// <summary>
        /// The weapon sets the look of the gun and its cuts, and multiplies their power by its
        /// Value.
        /// </summary>
        public void SetWeapon(int id)
        {
            m_WeaponId = id;
            m_PowerRate = float.Parse(TDWeaponTable.GetData(id).value, CultureInfo.InvariantCulture);
            ShowWeapon(m_Weapons);
        }

        /// <summary>
        /// Shows the child for the weapon in use, one child per weapon id.
        /// </summary>
        private void ShowWeapon(Transform root)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                root.GetChild(i).gameObject.SetActive(i == m_WeaponId);
            }
        }
    }
}
