/*
 * Holds the saved player state for one game: coin, lifetime-coin and experience balances, tap and
 * ad counters, levels, and per-skill, per-attribute and per-weapon records, plus nested wheel,
 * skin, box, grass and fire data. InitWithEmptyData builds a fresh state, filling the lists in
 * table order, and ResetData reruns it. OnDataLoadFinish patches a loaded state by creating any
 * missing wheel, skin or box data and a missing first-start date. The big-number balances are kept
 * twice, as a cached BigInteger and as a string: every change rewrites the string, and the getters
 * rebuild a null cache from it. Mutating methods call SetDataDirty, either on this object or on
 * the nested record they change; the constructor ties this object to
 * PlayerInfoMgr.dataDirtyRecorder.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class GameData : IDataClass
	{
        /// <summary>
        /// Cached big-number balances. Each has a string twin (strCoins, totalCoins, strExp) that
        /// is rewritten on every change and used to rebuild the cache when it is null.
        /// </summary>
        private BigInteger m_GoldCount;
        private BigInteger m_EXPCount;
        private BigInteger m_GoldTotalCount;

        public int m_CurGrassSkin;
        /// <summary>
        /// Stored in whole units, though GetSkill003DurTime returns it as a float.
        /// </summary>
        public int Skill003DurTime;
        /// <summary>
        /// In this class, m_SkillData, m_AttributeData and m_WeaponData are used only as scratch
        /// holders while InitWithEmptyData fills the lists. Afterwards each points at the last
        /// entry built.
        /// </summary>
        public SkillData m_SkillData;
        public List<SkillData> m_SkillDataList;
        public AttributeData m_AttributeData;
        public List<AttributeData> m_AttributeDataList;
        public WeaponData m_WeaponData;
        public List<WeaponData> m_WeaponDataList;
        public int m_WeaponId;
        public int m_PlayerLevel;       
        /// <summary>
        /// Day of the month (1 to 31) taken when the state is created, not a full date.
        /// </summary>
        public int m_FirstLandingDay;   
        public int m_IsNextDayReward;
        public string strCoins;

        public string totalCoins;

        public string strExp;
        public string lastPlayTimeString;
        public string fistStartTimeString;

        public WheelData wheelData;
		public SkinData skinData;
		public bool IsDoubleCut;

		public GrassValueData grassvalueData;

		public FireAutomaticData fireAutomaticData;
		public FireManualData fireManualData;
		public int AdsCount;
		public int MissionCount;
		//五星评分
		public int m_IsStarGrade;
		public int m_IsOnlockGudie;
		public int m_WatchCont;
		public int m_FirstFreeADSkill;
		public int m_TotalWatchADCount;

		public int CurShooterCount;    //玩家炮台个数
		public int GroundLv;            //land

		public int TapSkill001Times;
		public int TapSkill002Times;
		public int TapSkill003Times;
		public int WheelTapTimes;
		public int AddShooterTimes;


		/// <summary>
		/// Used as a counter: every entry added is 1, and only the list length matters.
		/// </summary>
		public List<int> m_InCDSkillList;

		public BoxShowData BoxData;

		public int GroundNUm;

		public int GuidCount;

		public GameData()
		{
			// Ties this object to the shared recorder before any SetDataDirty call, including the
			// ones made in InitWithEmptyData.
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public void SetDoubleCut()
		{
			IsDoubleCut = true;
			SetDataDirty();
		}

		public bool GetDoubleCut()
		{
			return IsDoubleCut; 
		}
        public override void InitWithEmptyData()
		{
            // The string balances are defaulted only when empty. A reset through ResetData
            // therefore keeps any stored lifetime total and experience, while gold is overwritten
            // below.
            if (String.IsNullOrEmpty(this.strCoins))
            {
                strCoins = "0";
            }
            if (String.IsNullOrEmpty(this.totalCoins))
            {
                totalCoins = "0";
            }
            lastPlayTimeString = "0";
            // Setting the first-start date to now makes GetPassDay count from today again.
            fistStartTimeString = DateTime.Now.ToLongDateString();
            // Starting gold is set directly and not parsed from strCoins; strCoins is written from
            // it, so the saved balance is the one shown.
            m_GoldCount = 8888888;
            strCoins = m_GoldCount.ToString();
            m_GoldTotalCount = new BigInteger(totalCoins);
            if (String.IsNullOrEmpty(this.strExp))
            {
                this.strExp = "0";
            }
            m_EXPCount = new BigInteger(strExp);

			TapSkill001Times = 0;
			TapSkill002Times = 0;
			TapSkill003Times = 0;
			WheelTapTimes = 0;
			CurShooterCount = Shooter.MAX_COUNT;

			Skill003DurTime = 0;

			IsDoubleCut = false;

			m_CurGrassSkin = 0;

			MissionCount = 0;
			AdsCount = 0;

			GuidCount = 0;

			GroundNUm = 1;

			// Creates one SkillData per row of the skill table, in table order, so list positions
			// follow table rows. The attribute and weapon lists below are built the same way.
			m_SkillDataList = new List<SkillData>();
			for(int i = 0;i < TDSkillTable.count;i++)
			{
				TDSkill skill = TDSkillTable.dataList[i];
				m_SkillData = new SkillData();
				m_SkillData.SetData(skill);
				m_SkillDataList.Add(m_SkillData);
			}

			m_AttributeDataList = new List<AttributeData>();
			for(int j = 0;j < TDAttributeTable.count;j++)
			{
				TDAttribute attribute = TDAttributeTable.dataList[j];
				m_AttributeData = new AttributeData();
				m_AttributeData.SetData(attribute);
				m_AttributeDataList.Add(m_AttributeData);
			}

			m_WeaponId = 0;

			m_WeaponDataList = new List<WeaponData>();
			for(int k = 0;k < TDWeaponTable.count;k++)
			{
				TDWeapon weapon = TDWeaponTable.dataList[k];
				m_WeaponData = new WeaponData();
				m_WeaponData.SetData(weapon);
				m_WeaponDataList.Add(m_WeaponData);
			}

			//inCdskill
			m_InCDSkillList = new List<int>();
			//five start
			m_IsStarGrade = 0;
			m_IsOnlockGudie = 0;
			m_WatchCont = 0;
			m_FirstFreeADSkill = 0;

			m_PlayerLevel = 1;
			m_TotalWatchADCount = 0;
			m_FirstLandingDay =  DateTime.Today.Day;
			m_IsNextDayReward = 0;
			skinData=new SkinData();
			skinData.InitSkinData();
            wheelData = new WheelData();


			BoxData = new BoxShowData();
			BoxData.InitBoxData();

			grassvalueData = new GrassValueData();
			fireAutomaticData = new FireAutomaticData();
			fireManualData = new FireManualData();

			GroundLv  = 1;
			AddShooterTimes = 0;
			SetDataDirty();
		}

		public void AddGroundNum()
		{
			if(GroundNUm > 8)
				return;

			GroundNUm +=1;
			SetDataDirty();
			// The rating panel opens on the step that makes the count 8, and only if it was not
			// shown before and the app is online. SetIsStarGrade then sets the flag, so the panel
			// does not open again.
			if(GroundNUm == 8 && GetIsStarGrade() == 0 && TSingleton<ConfigMgr>.S.isAppOnline)
			{
				TMonoSingleton<UIMgr>.S.OpenPanel(UIID.StarGradePanel);
				SetIsStarGrade();
			}
		}

		public int GetAddShooterTimes()
		{
			return AddShooterTimes;
		}

		public void AddTapShooterTimes()
		{
			AddShooterTimes += 1;
			SetDataDirty();
		}

		public int GetGroundLv()
		{
			return GroundLv;
		}

		public int GetSkill001TapTimes()
		{
			return TapSkill001Times;
		}

		public void AddSkill001TapTimes()
		{
			TapSkill001Times += 1;
			SetDataDirty();
		}

		public int GetSkill002TapTimes()
		{
			return TapSkill002Times;
		}

		public void AddSkill002TapTimes()
		{
			TapSkill002Times += 1;
			SetDataDirty();
		}

		public int GetSkill003TapTimes()
		{
			return TapSkill003Times;
		}

		public void AddSkill003TapTimes()
		{
			TapSkill003Times += 1;
			SetDataDirty();
		}

		public int GetWheelTapTimes()
		{
			return WheelTapTimes;
		}

		public void AddWheelTapTimes()
		{
			WheelTapTimes += 1;
			SetDataDirty();
		}

		public void AddGroundLv()
		{
			GroundLv +=1;
			SetDataDirty();
			// The event carries the new level and is sent after the change is marked dirty.
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddGroundLv,GroundLv);
		}


		public void SetShooterCount(int Count)
		{
			CurShooterCount = Count;
			SetDataDirty();
		}

		public int GetShooterCount()
		{
			return CurShooterCount;
		}

		public override void OnDataLoadFinish()
		{
            // A loaded state may lack these nested objects. Each missing one is built with its
            // defaults, so the SetDirtyRecorder calls below never see null.
            if (wheelData == null)
            {
                wheelData = new WheelData();
            }
			if (skinData == null)
			{
				skinData=new SkinData();
				skinData.InitSkinData();
			}

			if(BoxData == null)
			{
				BoxData = new BoxShowData();
				BoxData.InitBoxData();
			}

            if (string.IsNullOrEmpty(fistStartTimeString))
            {
                fistStartTimeString = System.DateTime.Now.ToLongDateString();
            }

            wheelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			skinData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        #region 每日签到
		public int GetIsNextDayReward()
		{
			return m_IsNextDayReward;
		}

		public void SetIsNextDayReward()
		{
			m_IsNextDayReward = 1;
			SetDataDirty();
		}

		public int GetFirstLandingDay()
		{
			return m_FirstLandingDay;
		}

		#endregion

		#region Weapon

		public List<WeaponData> GetWeaponDataList()
		{
			return m_WeaponDataList;
		}

		#endregion


		#region 清除游戏数据

		public void ResetData()
		{
			// Same as first-time setup: the lists and counters are rebuilt from the tables, while
			// stored lifetime-coin and experience strings are kept.
			InitWithEmptyData();
		}

		#endregion
		public void SaveSkill003DurTime(int Time)
		{
			Skill003DurTime = Time;
			SetDataDirty();
		}

		public float GetSkill003DurTime()
		{
			return Skill003DurTime;
		}

		#region 草皮Skin

		public void SetGrassSkin(int id)
		{
			m_CurGrassSkin = id;
			SetDataDirty();
		}

		public int GetGrassSkin()
		{
			return m_CurGrassSkin;
		}

		#endregion
		#region PlayerLevel
		public int GetPlayerLevel()
		{
			return m_PlayerLevel;
		}

		/// <summary>
		/// 玩家等级提升
		/// </summary>
		public void AddPlayerLevel()
		{
			m_PlayerLevel +=1;
			SetDataDirty();
		}
		#endregion

		#region WatchCount

		public int GetWatchCont()
		{
			return m_WatchCont;
		}

		public void AddWatchCont()
		{
			m_WatchCont +=1;
			SetDataDirty();
		}
		#endregion

		#region 武器

		/// <summary>
		/// 
		/// 主要用于保存
		/// </summary>
		/// <returns></returns>
		public int GetWeaponId()
		{
			return m_WeaponId;
		}

		/// <summary>
		/// 武器改变的时候调用
		/// </summary>
		/// <param name="id"></param>
		public void SetWeaponId(int id)
		{
			m_WeaponId = id;
			//武器外观改变 arrow 改变
			TMonoSingleton<GameCtrl>.S.ChangeWeapen(id);
			TSingleton<EventSystem>.S.Send<EventID>(EventID.ShowWeaponId,id);
			SetDataDirty();
		}
		#endregion
		#region 5星评价

		public int GetIsStarGrade()
		{
			return m_IsStarGrade;
		}

		public void SetIsStarGrade()
		{
			m_IsStarGrade =1;
			SetDataDirty();
		}

		#endregion

		#region 解锁操作引导

		public int GetIsOnlockGuide()
		{
			return m_IsOnlockGudie;
		}

		public void SetIsOnLockGuide()
		{
			// Each call adds 1, so the value counts how many times the guide was marked rather
			// than holding a flag.
			m_IsOnlockGudie +=1;
			SetDataDirty();
		}

		#endregion

		#region 大招没法购买时候的，解锁广告
		public int GetIsFirstFreeADSkill()
		{
			return m_FirstFreeADSkill;
		}

		public void AddFirstFreeADSkill()
		{
			m_FirstFreeADSkill +=1;
			SetDataDirty();
		}

		public int GetTotalWatchADCount()
		{
			return m_TotalWatchADCount;
		}
		#endregion
		public void AddTotalWatchADCount()
		{
			m_TotalWatchADCount +=1;
			TSingleton<EventSystem>.S.Send<EventID>(EventID.AddWatchADCount);
			SetDataDirty();
		}
		#region  技能类

		public List<SkillData>  GetSkillDataList()
		{
			return m_SkillDataList;
		}

		#endregion
		#region  属性界面
		public List<AttributeData>  GetAttributeDataList()
		{
			return m_AttributeDataList;
		}


		#endregion

		/// <summary>
		/// 游戏新的wave开始时调用，调用后为当前wave为第一个
		/// </summary>
		public void InitCurMissionNum()
		{
			MissionCount = 0;
			SetDataDirty();
		}

		/// <summary>
		/// 
		/// 获取是第几波怪物
		/// </summary>
		/// <returns></returns>
		public int GetCurMissionNum()
		{		
			return MissionCount;
		}
		public int GetGuidCount()
		{
			return GuidCount;
		}

		public int AddGuidCount()
		{
			GuidCount +=1;
			SetDataDirty();
			return GuidCount;
		}
		public int GetAdsCount()
		{
			return AdsCount;
		}

	
		public int AddAdsCount()
		{
			AdsCount +=1;
			SetDataDirty();
			return AdsCount;
		}
		public int AddMissionNum()
		{
			MissionCount +=1;
			SetDataDirty();
			return MissionCount;
		}
		#region 金币类

        public BigInteger GetCoins()
        {
            // A null cache is rebuilt from strCoins; for example, strCoins "1200" yields 1200. The
            // same pattern is used for the total and experience.
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }
            return m_GoldCount;
        }

        public BigInteger GetTotalCoins()
        {
            if (m_GoldTotalCount == null)
            {
                m_GoldTotalCount = new BigInteger(totalCoins);
            }
            return m_GoldTotalCount;
        }

        public void AddTotalCoins(BigInteger count)
        {
            if (m_GoldTotalCount == null)
            {
                m_GoldTotalCount = new BigInteger(totalCoins);
            }
            // Only gains are added, so spending coins leaves the lifetime total as it is. For
            // example, AddTotalCoins(-50) adds nothing.
            if (count > 0)
            {
                m_GoldTotalCount += count;
            }
            if (m_GoldTotalCount < 0)
            {
                m_GoldTotalCount = 0;
            }
            totalCoins = m_GoldTotalCount.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// 增加金币  负数为扣除
        /// </summary>
        /// <param name="count"></param>
        public void AddGoldCount(BigInteger count)
        {
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }
            // Gold is clamped at 0. The lifetime total takes only gains.
            m_GoldCount += count;      
            if (m_GoldCount < 0)
            {
                m_GoldCount = 0;
            }
            // Written after the clamp, so the string always matches the cache. For example, gold
            // 30 with AddGoldCount(-50) ends at 0 with strCoins "0", and AddTotalCoins then adds
            // nothing for the negative amount.
            this.strCoins = m_GoldCount.ToString();
            AddTotalCoins(count);
            SetDataDirty();
        }
        /// <summary>
        /// 获取经验
        /// </summary>
        /// <returns></returns>
        public BigInteger GetExpCount()
        {
            if (m_EXPCount == null)
            {
                m_EXPCount = new BigInteger(strExp);
            }
            return m_EXPCount;
        }
        /// <summary>
        /// 增加经验  负数为扣除
        /// </summary>
        /// <param name="count"></param>
        public void AddExpCount(BigInteger count)
        {
            if (m_EXPCount == null)
            {
                m_EXPCount = new BigInteger(strExp);
            }
            m_EXPCount += count;
			// Experience is floored at zero like gold: 10 with AddExpCount(-25) becomes 0.
			if (m_EXPCount < 0)
			{
				m_EXPCount = 0;
			}
            this.strExp = m_EXPCount.ToString();
            SetDataDirty();
        }
		/// <summary>
		/// 设置exp值
		/// </summary>
		public void SetExpCont(BigInteger count)
		{
			// Replaces the value rather than adding to it, with the same floor of zero. No total
			// is touched.
			m_EXPCount = count;
			if (m_EXPCount < 0)
			{
				m_EXPCount = 0;
			}
			this.strExp = m_EXPCount.ToString();
			SetDataDirty();
		}

        #endregion

        /// <summary>
        /// 设置最后登录时间
        /// </summary>
        /// <param name="time"></param>
        public void SetLastPlayTime(string time)
        {
            // Both strings must hold whole numbers, since long.Parse throws otherwise. The stored
            // time only moves forward, so "90" after "100" is ignored and nothing is marked dirty.
            long thisTime = long.Parse(time);
            long lastTime = long.Parse(lastPlayTimeString);
            if (thisTime > lastTime)
            {
                this.lastPlayTimeString = time;
                SetDataDirty();
            }
        }

		#region 技能cd

		/// <summary>
		/// 处于cd的技能数量
		/// </summary>
		/// <returns></returns>
		public int GetInCDSkillList()
		{
			// Returns the number of skills in cooldown, not the list itself.
			return m_InCDSkillList.Count;
		}

	    /// <summary>
		/// 添加技能进cd
	    /// </summary>
		public void AddInCDSkillList()
		{
			m_InCDSkillList.Add(1);
			SetDataDirty();
		}

		/// <summary>
		/// 把cd移出去
		/// </summary>
		public void RemvoeInCDSkillList()
		{

			int Count = m_InCDSkillList.Count;
			// Removing from an empty list does nothing, but the data is still marked dirty.
			if(Count > 0)
			{
				m_InCDSkillList.RemoveAt(Count - 1);
			}
			SetDataDirty();
		}

		#endregion

		#region 解锁武器ASD

		/// <summary>
		/// 解锁武器 -1
		/// </summary>
		/// <param name="id"></param>
		public void ReduceLevelUnlockWeapenADCount(int id)
		{
			// id is used as a list position, which matches the weapon-table row order used by
			// InitWithEmptyData. An index outside the list throws ArgumentOutOfRangeException.
			// Only the weapon record marks itself dirty.
			m_WeaponDataList[id].ReduceADCount();
		}

		#endregion
		
		#region CalPassDay和时间重置

        public int GetPassDay()
        {
            // A year change adds the days from one New Year to the other, leap days included. For
            // example, going from Dec 31 of a leap year (day 366) to Jan 1 gives 366 + (1 - 366) = 1.
            DateTime startTime = DateTime.Parse(fistStartTimeString);
            DateTime nowTime = DateTime.Now;
            int year = nowTime.Year - startTime.Year;
            if (year != 0)
            {
                    year = (new DateTime(nowTime.Year, 1, 1) - new DateTime(startTime.Year, 1, 1)).Days;
            }
            // Within one year the result is just the day-of-year difference; for example, day 40
            // minus day 35 gives 5. fistStartTimeString must parse with DateTime.Parse, or a
            // FormatException is thrown.
            return   year + (nowTime.DayOfYear - startTime.DayOfYear);
        }
        
		#endregion
        
	}
}
