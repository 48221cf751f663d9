using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The prize handlers of the wheel, by the HandlerName of its table rows.
    /// </summary>
    public class HandlerMgr : TSingleton<HandlerMgr>
    {
        public class WheelHandler
        {
            public string name;
            public Action<TDWheel> handler;

            public WheelHandler(string name, Action<TDWheel> handler)
            {
                this.name = name;
                this.handler = handler;
            }
        }

        private Dictionary<string, WheelHandler> m_Handlers = new Dictionary<string, WheelHandler>();

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            Add(new WheelHandler("CoinHandler", OnCoinPrize));
        }

        private void Add(WheelHandler handler)
        {
            m_Handlers.Add(handler.name, handler);
        }

        public WheelHandler GetHandlerByName(string name)
        {
            return m_Handlers[name];
        }

        /// <summary>
        /// A coin prize opens the reward panel with the amount WheelMgr works out for the row.
        /// </summary>
        private void OnCoinPrize(TDWheel tdWheel)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.RewardPanel, null, TMonoSingleton<WheelMgr>.S.GetRewardAmountStr(tdWheel.id));
        }
    }
}
