/*
 * Holds smaller saved records used with the main game data: a mission counter, per-skill state,
 * skin levels with an id lookup, and per-weapon unlock and ad counts. SkillData and WeaponData are
 * seeded from a table row through SetData and fetch that row back by id. SkinData keeps its
 * entries in a list for storage and builds an id-keyed dictionary over the same objects on first
 * use. Skin entries are given SkinData's recorder as they are indexed or created.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class MissionSysData : IDataClass
    {
        public int CurMissionNumber;

        public MissionSysData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

		public void Init()
		{
			InitWithEmptyData();
		}
        public override void InitWithEmptyData()
        {
            CurMissionNumber = 0;
            SetDataDirty();
        }

        public int GetCurMissionNumber()
        {
            return CurMissionNumber;
        }
    }

	/// <summary>
	/// State for one skill: an unlock flag (0 or 1), a first-free flag and a cooldown, all reset by
	/// SetData.
	/// </summary>
	public class SkillData : IDataClass
	{
		public int m_id;
		public int m_isOnlock;
		public string m_coldTime;
		public int m_isFirstFree;

		public SkillData()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public int GetId()
		{
			return m_id;
		}

		public TDSkill GetData()
		{
			return TDSkillTable.GetData(m_id);
		}

		public void SetData(TDSkill tD)
		{
			m_id = tD.id;
			m_isOnlock = 0;
			m_coldTime = "0";
			m_isFirstFree = 0;
			SetDataDirty();
		}

		public int GetFirstFree()
		{
			return m_isFirstFree;
		}

		public void SetFirstFree()
		{
			m_isFirstFree = 1;
			SetDataDirty();
		}

		public int GetIsOnlock()
		{
			return m_isOnlock;
		}

		public void SetIsOnlock()
		{
			m_isOnlock = 1;
			// The unlock event carries this skill's id.
			TSingleton<EventSystem>.S.Send<EventID>(EventID.SkillOnlock,m_id);
			SetDataDirty();
		}

		public float GetColdTime()
		{
			// The cooldown is stored as text: SetColdTime writes it with float.ToString, and this
			// parses it back.
			return float.Parse(m_coldTime);
		}

		public void SetColdTime(float time)
		{
			m_coldTime = time.ToString();
			SetDataDirty();
		}
	}

	public class SkinData : DataDirtyHandler
	{
		public int usingId;
		public List<SkinLvlData> lstSkinLvlDatas;

		private Dictionary<int, SkinLvlData> m_DictSkinLvlDatas;

		/// <summary>
		/// The map is built once, from the stored list, on the first call. A null list is replaced
		/// with an empty one so later Add calls work. Each loaded entry gets this object's
		/// recorder, and two entries with the same id make Dictionary.Add throw.
		/// </summary>
		public Dictionary<int, SkinLvlData> GetLvlMap()
		{
			if (null == m_DictSkinLvlDatas)
			{
				m_DictSkinLvlDatas = new Dictionary<int, SkinLvlData>();
				if (null == lstSkinLvlDatas)
				{
					lstSkinLvlDatas=new List<SkinLvlData>();
				}
				else
				{
					for(int i = lstSkinLvlDatas.Count - 1;i >=0;i--)
					{
						lstSkinLvlDatas[i].SetDirtyRecorder(m_Recorder);
						m_DictSkinLvlDatas.Add(lstSkinLvlDatas[i].id,lstSkinLvlDatas[i]);
					}
				}
			}
				return m_DictSkinLvlDatas;
		}

		public void InitSkinData()
		{
			
			
			// Adds an entry only for table skins that are not yet present, so running this over
			// loaded data keeps existing levels. New entries start at level 0 and are unlocked
			// when unlockInit, lowercased and trimmed, is "y" (" Y " also counts).
			for(int i = 0;i<TDSkinItemTable.count;i++)
			{
				var dataItem = TDSkinItemTable.dataList[i];
				if (!GetLvlMap().ContainsKey(dataItem.id))
				{
	                SkinLvlData skinData = new SkinLvlData();
	                skinData.id = dataItem.id;
	                skinData.lvl = 0;
	                skinData.unlock = dataItem.unlockInit.ToLower().Trim() == "y";
	                skinData.SetDirtyRecorder(m_Recorder);
					// Added to both the map and the list, which must stay in step because
					// GetLvlMap rebuilds the map from the list.
					GetLvlMap().Add(skinData.id,skinData);
					lstSkinLvlDatas.Add(skinData);
				}
			}
            SetDataDirty();
        }
        public SkinLvlData GetSkinLvlData(int id)
        {
            SkinLvlData data = null;
            GetLvlMap().TryGetValue(id, out data);
            return data;
        }

        public void AddSkinLvl(int id)
        {
			if (GetLvlMap().ContainsKey(id))
            {
				m_DictSkinLvlDatas[id].AddLvl();
            }
            else
			{
				// An unknown id gets a new unlocked entry that ends at level 1 after AddLvl.
				// UnlockSkin below creates the same kind of entry but leaves it at level 0.
				SkinLvlData data=new SkinLvlData();
				data.SetDirtyRecorder(m_Recorder);
				data.id=id;
				data.lvl=0;
				data.unlock=true;
				data.AddLvl();
				GetLvlMap().Add(id,data);
				lstSkinLvlDatas.Add(data);
			}
            SetDataDirty();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSkinLvlRefresh, id);
        }
        public void UnlockSkin(int id)
        {
			if (GetLvlMap().ContainsKey(id))
            {
				m_DictSkinLvlDatas[id].UnlockSkin();
            }
            else
			{
				SkinLvlData data=new SkinLvlData();
				data.SetDirtyRecorder(m_Recorder);
				data.id=id;
				data.lvl=0;
				data.unlock=true;
				GetLvlMap().Add(id,data);
				lstSkinLvlDatas.Add(data);
			}
            SetDataDirty();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSkinLvlRefresh, id);
        }

        public void SetUsingSkin(int id)
        {
            // Unknown ids are ignored: nothing changes and no events are sent.
            if (GetLvlMap().ContainsKey(id))
            {
                usingId = id;
                SetDataDirty();
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSkinLvlRefresh, id);
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSkinLvlChange, id);
            }
        }
	}

	public class SkinLvlData : DataDirtyHandler
	{
		public int id;
        public bool unlock;
		public int lvl;

        public void AddLvl()
        {
            lvl++;
            SetDataDirty();
        }

        public void UnlockSkin()
        {
            unlock = true;
            SetDataDirty();
        }
	}
	public class WeaponData : IDataClass
	{
		public int m_id;
		public int m_isOnlock;//是否解锁
		public int m_ADcount;//观看广告的次数
		public int m_LevelUnlockADCount ;

		public WeaponData()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public int GetId()
		{
			return m_id;
		}

		public TDWeapon GetData()
		{
			return TDWeaponTable.GetData(m_id);
		}

		public void SetData(TDWeapon tD)
		{
			m_id = tD.id;
			m_isOnlock = tD.unlockStart;
			m_ADcount = 0;
			// Two level-unlock ads are required: ReduceADCount takes this from 2 to 1, then to 0,
			// which unlocks the weapon.
			m_LevelUnlockADCount = 2;
			SetDataDirty();
		}

		public int GetIsOnlock()
		{
			return m_isOnlock;
		}

		public void SetIsOnlock()
		{
			m_isOnlock = 1;
			TSingleton<EventSystem>.S.Send<EventID>(EventID.WeaponOnlocl,GetId());
			SetDataDirty();
		}

		/// <summary>
		/// 看广告次数
		/// </summary>
		/// <returns></returns>
		public int GetACount()
		{
			return m_ADcount;
		}

		public void AddADCount()
		{
			m_ADcount +=1;
			SetDataDirty();
		}

		/// <summary>
		/// 等级解锁武器 剩余看的广告次数
		/// </summary>
		public void ReduceADCount()
		{
			m_LevelUnlockADCount -=1;
			if(m_LevelUnlockADCount <= 0)
			{
				// Unlocks without sending the WeaponOnlocl event that SetIsOnlock sends.
				m_isOnlock = 1;
			}
			SetDataDirty();
		}
	}


}
