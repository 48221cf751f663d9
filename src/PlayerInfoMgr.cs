/*
 * Wraps the saved GameData behind static helpers that read and change coins, experience and a
 * mission count, and announce changes on the EventSystem singleton. Constructing an instance loads
 * the save, runs the first-start check, then enables auto-save.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 该类型用于玩家存档的管理，这是一个工具类，维护着玩家的相关数据
    /// </summary>
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {

        #region 变量
        /// <summary>
        /// 全局事件系统，这里声明一个道具事件系统，用于记录与道具相关的所有可能发生的事件
        /// </summary>
        public static EventSystem itemEventSystem = new EventSystem();

        /// <summary>
        /// 脏数据记录
        /// </summary>
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        #endregion

        /// <summary>
        /// Load comes first so the first-start check and auto-save both work on the stored data.
        /// </summary>
        public PlayerInfoMgr()
        {
            //加载存储文件
            Load();

            //开启首次初始化
            CheckFirstInit();

            //开启自动保存，意味着数据变动以后会每隔一段时间自动保存。
            EnableAutoSave();
        }

        #region 首次初始化
        //检查是否是游戏首次启动
        protected void CheckFirstInit()
        {
        }
        #endregion

        #region 货币
        public static BigInteger playerCoins
        {
            get
            {
                return m_Data.GetCoins();
            }
        }

        /// <summary>
        /// Only a spend that would push the balance below zero is refused; gains and zero always
        /// succeed. With 10 coins, -15 gives -5, so MoneyNotEnough is sent, nothing changes and
        /// false returns, while -10 reaches 0 and is allowed. The success payload is true for gains
        /// and false otherwise.
        /// </summary>
        public static bool AddCoins(BigInteger count)
        {
            if (count < 0 && playerCoins + count < 0)
            {
                ///金额不足，发送相应事件
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, new object[] { 0 });
                return false;
            }

            ///添加金额
            m_Data.AddGoldCount(count);

            ///发送事件
            TSingleton<EventSystem>.S.Send(EventID.OnCoinsAdd, new object[] { count > 0 });

            return true;
        }
        #endregion

        #region 经验
        public static BigInteger playerExp
        {
            get
            {
                return m_Data.GetExpCount();
            }
        }

        /// <summary>
        /// Same floor rule as AddCoins, but a refused change sends OnEXPAdd with payload 0 instead
        /// of a bool.
        /// </summary>
        public static bool AddExp(BigInteger count)
        {
            if (count < 0 && playerExp + count < 0)
            {
                ///经验不足，发送相应事件
                TSingleton<EventSystem>.S.Send(EventID.OnEXPAdd, new object[] { 0 });
                return false;
            }

            ///添加经验
            m_Data.AddExpCount(count);

            ///发送事件
            TSingleton<EventSystem>.S.Send(EventID.OnEXPAdd, new object[] { count > 0 });

            return true;
        }
        #endregion 

        #region 合成

        public static void AddMissionNumber()
        {
            m_Data.AddMissionNum();
        }

        #endregion
    }
}
