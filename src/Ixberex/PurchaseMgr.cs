// Stand-in for the store billing service, which is not part of this build.
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// No payment is taken: every purchase is answered unpaid.
    /// </summary>
    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        public bool DoPurchase(TDPurchase data)
        {
            Log.i(string.Format("Purchase {0} ({1}): unpaid", data.id, data.productId));
            return false;
        }
    }
}
