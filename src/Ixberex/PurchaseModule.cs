using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// The products on sale, from the purchase table, and the price text shown for each.
    /// </summary>
    public class PurchaseModule : TSingleton<PurchaseModule>
    {
        private Dictionary<string, string> m_PriceTextMap = new Dictionary<string, string>();

        public void Init()
        {
            m_PriceTextMap.Clear();
            List<TDPurchase> dataList = TDPurchaseTable.dataList;
            for (int i = 0; i < dataList.Count; ++i)
            {
                m_PriceTextMap[dataList[i].id] = dataList[i].price;
            }
            Log.i("PurchaseModule init: " + m_PriceTextMap.Count + " products");
        }

        public string GetPriceText(TDPurchase data)
        {
            return m_PriceTextMap[data.id];
        }
    }
}
