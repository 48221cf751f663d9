using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The play world, instantiated from Resources/GamePlay/GameCtrl.prefab. It lays the grass
    /// field of the current mission under GrassRoot, drives the mower and the skills, pays coins
    /// for cut grass and opens the chest once the field is cleared.
    /// </summary>
    [TMonoSingleton("GamePlay/GameCtrl")]
    public class GameCtrl : TMonoSingleton<GameCtrl>
    {
        /// <summary>
        /// Spacing of the grass grid.
        /// </summary>
        public const float GRASS_SPACE = 0.36f;
        private const float GRASS_PLY_HEIGHT = 0.05f;
        private const float CAR_CUT_CD = 1f;
        private const int SKILL003_COIN_RATE = 2;

        public GameObject CarPoint;
        public GameObject GrassRoot;
        public GameObject DeathGrass;
        public GameObject GrassSkill003Root;
        public GameObject Floor;
        public GameObject GrassEffectRoot;
        public GameObject CoinShowEffectRoot;
        public GameObject m_GrassEffect;
        public GameObject m_CoinShowEffect;
        public Shooter MainShooter;

        public Car LawnMower;
        public bool IsCanUpdate;
        public bool SkillExcute;
        public int Skill1;
        public int Skill2;
        public int BoxValueIndex;
        /// <summary>
        /// How long each skill runs, by skill id, from the Skill table.
        /// </summary>
        public List<float> SkillCDList = new List<float>();

        private int m_AllGrassCount;
        private float m_Skill1Time;
        private float m_Skill2Time;
        private float m_SkillLastFire;
        private float m_Skill003Time;
        private bool m_WheelUnlocked;

        public TDMission TDMission
        {
            get { return TDMissionTable.GetData(DataClassHandler<GameData>.data.GetCurMissionNum() + 1); }
        }

        public int CurGrassStrength
        {
            get { return TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).strength; }
        }

        private void Awake()
        {
            for (int i = 0; i < TDSkillTable.count; i++)
            {
                SkillCDList.Add(TDSkillTable.dataList[i].continuedTime);
            }
        }

        /// <summary>
        /// The field and the mower are made on the first frame, once S can hand out this object.
        /// </summary>
        private void Start()
        {
            ShowFloor(DataClassHandler<GameData>.data.GetGroundLv());
            CreatGrass(false);
            LawnMower = new Car(GetCarModelID(), CAR_CUT_CD, CarPoint.transform.GetChild(0).position, new Vector3(0f, 45f, 0f));
            IsCanUpdate = true;
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnSkinLvlChange, OnSkinChange);
        }

        private void Update()
        {
            if (m_Skill003Time > 0)
            {
                m_Skill003Time -= Time.deltaTime;
                if (m_Skill003Time <= 0)
                {
                    ShowSkill003Grass(false);
                }
            }
            UpdateSkill();
            if (!IsCanUpdate)
            {
                return;
            }
            if (LawnMower != null)
            {
                LawnMower.UpdateCheck();
            }
            if (GrassRoot.transform.childCount <= 0)
            {
                UpGround2Creat(false);
            }
        }

        #region Coins

        /// <summary>
        /// Coins for one grass layer: the grass value level's value times the floor's base value,
        /// times the profit of the skin in use (x1.0 and 0.1 more a level, as its skin row shows).
        /// </summary>
        public BigInteger GetBaseCoin()
        {
            GameData data = DataClassHandler<GameData>.data;
            SkinLvlData skin = data.skinData.GetSkinLvlData(data.skinData.usingId);
            int profit = 10 + (skin == null ? 0 : skin.lvl);
            return new BigInteger(TDValueTable.GetData(data.grassvalueData.GrassValueLv).value) * new BigInteger(TDGroundTable.GetData(data.GetGroundLv()).baseValue) * profit / 10;
        }

        /// <summary>
        /// Pays count layers of grass cut at pos; the Skill003 boost doubles the pay.
        /// </summary>
        public void AddCoin(int count, Transform pos)
        {
            int rate = m_Skill003Time > 0 ? SKILL003_COIN_RATE : 1;
            PlayerInfoMgr.AddCoins(GetBaseCoin() * (count * rate));
        }

        #endregion

        #region Field

        /// <summary>
        /// Lays the current mission's field: EveryGrassCount pieces a row, AllGrassCount in all,
        /// PliesNumber layers each, GRASS_SPACE apart and centred on GrassRoot. isGrow lets the
        /// pieces grow in from nothing. The mower's waypoints are laid over the new rows.
        /// </summary>
        public void CreatGrass(bool isGrow)
        {
            ClearGrass();
            TDMission mission = TDMission;
            GameObject template = Resources.Load<GameObject>("GamePlay/Grass/" + mission.modelID);
            int cols = mission.everyGrassCount;
            int rows = (mission.allGrassCount + cols - 1) / cols;
            for (int i = 0; i < mission.allGrassCount; i++)
            {
                GameObject piece = Object.Instantiate(template, GrassRoot.transform);
                piece.transform.localPosition = GridPos(i / cols, i % cols, rows, cols);
                Transform ply = piece.transform.GetChild(0);
                for (int j = 1; j < mission.pliesNumber; j++)
                {
                    GameObject next = Object.Instantiate(ply.gameObject, piece.transform);
                    next.transform.localPosition = ply.localPosition + Vector3.up * GRASS_PLY_HEIGHT * j;
                }
                piece.SetActive(true);
                if (isGrow)
                {
                    piece.transform.localScale = Vector3.zero;
                    piece.transform.DOScale(1f, 0.5f);
                }
            }
            m_AllGrassCount = mission.allGrassCount;
            ShowSkill003Grass(m_Skill003Time > 0);
            LayCarPoints(rows, cols);
            // The wheel unlocks from mission 3, or on any floor above 1; when that happens during
            // play, the gaming panel shows its button.
            bool wheelUnlocked = mission.id >= 3 || DataClassHandler<GameData>.data.GetGroundLv() > 1;
            if (isGrow && wheelUnlocked && !m_WheelUnlocked)
            {
                (TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel).OpenWeelPanel();
            }
            m_WheelUnlocked = wheelUnlocked;
        }

        /// <summary>
        /// Moves what is left of the field out of GrassRoot, then destroys every cut piece and
        /// layer.
        /// </summary>
        private void ClearGrass()
        {
            while (GrassRoot.transform.childCount > 0)
            {
                Transform piece = GrassRoot.transform.GetChild(0);
                piece.gameObject.SetActive(false);
                piece.SetParent(DeathGrass.transform);
            }
            DestroyChildren(DeathGrass.transform);
            DestroyChildren(GrassSkill003Root.transform);
        }

        private void DestroyChildren(Transform root)
        {
            while (root.childCount > 0)
            {
                Transform child = root.GetChild(0);
                child.SetParent(null);
                Object.Destroy(child.gameObject);
            }
        }

        private Vector3 GridPos(float row, float col, int rows, int cols)
        {
            return new Vector3((col - (cols - 1) * 0.5f) * GRASS_SPACE, 0f, (row - (rows - 1) * 0.5f) * GRASS_SPACE);
        }

        /// <summary>
        /// Puts the 37 waypoints on a back-and-forth path: two per pass along a row, entering from
        /// the side the last pass left on, one spacing beyond the field's edge. Passes beyond the
        /// last row start again from the first.
        /// </summary>
        private void LayCarPoints(int rows, int cols)
        {
            for (int i = 0; i < CarPoint.transform.childCount; i++)
            {
                int pass = i / 2;
                bool right = (i % 2 == 1) == (pass % 2 == 0);
                Vector3 local = GridPos(pass % rows, right ? cols : -1, rows, cols);
                CarPoint.transform.GetChild(i).position = GrassRoot.transform.TransformPoint(local);
            }
        }

        /// <summary>
        /// Above 80 percent of the field still uncut.
        /// </summary>
        public bool IsOverEightPerCent()
        {
            return GrassRoot.transform.childCount > m_AllGrassCount * 0.8f;
        }

        /// <summary>
        /// Called once the field is empty. isNow grows the next field at once; otherwise play stops
        /// and the chest opens, whose claim grows the next field.
        /// </summary>
        public void UpGround2Creat(bool isNow)
        {
            if (isNow)
            {
                CreatGrass(true);
                RestartMower();
                IsCanUpdate = true;
                return;
            }
            if (!IsCanUpdate)
            {
                return;
            }
            IsCanUpdate = false;
            DataClassHandler<GameData>.data.BoxData.AddBox();
            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.BoxShowPanel, null);
        }

        /// <summary>
        /// The mower starts its path again unless a skill has it parked.
        /// </summary>
        private void RestartMower()
        {
            if (LawnMower != null && !SkillExcute)
            {
                LawnMower.Init();
                LawnMower.Start();
            }
        }

        #endregion

        #region Floor, weapon, skin

        /// <summary>
        /// Shows the floor of level lv; a new floor starts its missions from the first, counts
        /// toward the floors reached and grows its field at once.
        /// </summary>
        public void ChangeFloor(int lv)
        {
            GameData data = DataClassHandler<GameData>.data;
            data.InitCurMissionNum();
            data.AddGroundNum();
            ShowFloor(lv);
            UpGround2Creat(true);
        }

        /// <summary>
        /// Child 0 of Floor is the ground plane; the others are the floors, named as the Ground
        /// column of the Ground table.
        /// </summary>
        private void ShowFloor(int lv)
        {
            string floorName = TDGroundTable.GetData(lv).ground;
            for (int i = 1; i < Floor.transform.childCount; i++)
            {
                Transform child = Floor.transform.GetChild(i);
                child.gameObject.SetActive(child.name == floorName);
            }
        }

        public void ChangeWeapen(int id)
        {
            MainShooter.SetWeapon(id);
        }

        /// <summary>
        /// The mower model is the first model of the skin in use.
        /// </summary>
        private string GetCarModelID()
        {
            return "GamePlay/Car/" + TDSkinItemTable.GetData(DataClassHandler<GameData>.data.skinData.usingId).lstModelIds[0];
        }

        private void OnSkinChange(int key, params object[] param)
        {
            Object.Destroy(LawnMower.m_Model);
            LawnMower = new Car(GetCarModelID(), CAR_CUT_CD, CarPoint.transform.GetChild(0).position, new Vector3(0f, 45f, 0f));
            if (SkillExcute || !IsCanUpdate)
            {
                LawnMower.Init();
            }
        }

        #endregion

        #region Effects

        /// <summary>
        /// A grass effect from the pool under GrassEffectRoot, with the current floor's effect
        /// child shown.
        /// </summary>
        public GameObject GetGrassEffect()
        {
            GameObject effect = GetFromPool(GrassEffectRoot, m_GrassEffect);
            int index = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).effectIndex;
            effect.transform.GetChild(index).gameObject.SetActive(true);
            return effect;
        }

        public GameObject GetCoinShowEffect()
        {
            return GetFromPool(CoinShowEffectRoot, m_CoinShowEffect);
        }

        /// <summary>
        /// Effects in use are taken out of their root and come back inactive, so an inactive
        /// child is free; with none free a new one is made from the template.
        /// </summary>
        private GameObject GetFromPool(GameObject root, GameObject template)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject child = root.transform.GetChild(i).gameObject;
                if (!child.activeSelf)
                {
                    return child;
                }
            }
            GameObject effect = Object.Instantiate(template, root.transform);
            effect.SetActive(false);
            return effect;
        }

        /// <summary>
        /// A shot too weak to cut one layer points the player at the tap power upgrade.
        /// </summary>
        public void TipToLevelUp2Atr()
        {
            NewGamingPanel panel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.ShowTapPowerTips();
            }
        }

        #endregion

        #region Skills

        /// <summary>
        /// Skill001 parks the mower and for its time drops wide all-cutting shots on the field.
        /// </summary>
        public void Skill001()
        {
            Skill1 = 1;
            m_Skill1Time = SkillCDList[0];
            StartSkill();
        }

        /// <summary>
        /// Skill002 parks the mower and for its time fires a quick stream of all-cutting shots.
        /// </summary>
        public void Skill002()
        {
            Skill2 = 1;
            m_Skill2Time = SkillCDList[1];
            StartSkill();
        }

        /// <summary>
        /// Skill003 doubles the coins of cut grass while durTime lasts, and shows the gold on the
        /// grass. isRestore is set when the time comes back from the save rather than a new grant.
        /// </summary>
        public void Skill003(float durTime, bool isRestore)
        {
            m_Skill003Time = durTime;
            ShowSkill003Grass(durTime > 0);
        }

        private void StartSkill()
        {
            SkillExcute = true;
            if (LawnMower != null)
            {
                LawnMower.Init();
            }
        }

        private void UpdateSkill()
        {
            if (!SkillExcute)
            {
                return;
            }
            if (Skill1 == 1)
            {
                m_Skill1Time -= Time.deltaTime;
                FireSkill(0.25f, 0.6f);
                if (m_Skill1Time <= 0)
                {
                    Skill1 = 0;
                }
            }
            if (Skill2 == 1)
            {
                m_Skill2Time -= Time.deltaTime;
                FireSkill(0.1f, 0.3f);
                if (m_Skill2Time <= 0)
                {
                    Skill2 = 0;
                }
            }
            if (Skill1 == 0 && Skill2 == 0)
            {
                SkillExcute = false;
                if (IsCanUpdate)
                {
                    RestartMower();
                }
            }
        }

        /// <summary>
        /// Every cd seconds an all-cutting shot of radius r flies at a random piece of grass.
        /// </summary>
        private void FireSkill(float cd, float r)
        {
            int count = GrassRoot.transform.childCount;
            if (Time.time - m_SkillLastFire < cd || count <= 0)
            {
                return;
            }
            m_SkillLastFire = Time.time;
            MainShooter.FireAt(GrassRoot.transform.GetChild(Random.Range(0, count)).position, true, 0, r);
        }

        /// <summary>
        /// Each grass layer holds its gold as child 0; cut layers have handed theirs to
        /// GrassSkill003Root.
        /// </summary>
        private void ShowSkill003Grass(bool show)
        {
            for (int i = 0; i < GrassRoot.transform.childCount; i++)
            {
                Transform piece = GrassRoot.transform.GetChild(i);
                for (int j = 0; j < piece.childCount; j++)
                {
                    if (piece.GetChild(j).childCount > 0)
                    {
                        piece.GetChild(j).GetChild(0).gameObject.SetActive(show);
                    }
                }
            }
        }

        #endregion
    }
}
