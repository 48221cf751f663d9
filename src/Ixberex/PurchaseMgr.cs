using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Stand-in for the store billing service, which is not part of this build: no payment is
    /// taken and every purchase is answered unpaid. Only a test's own call sets isPaidAnswer.
    /// </summary>
    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        public static bool isPaidAnswer = false;

        public bool DoPurchase(TDPurchase data)
        {
            bool isPaid = isPaidAnswer;
            Log.i(string.Format("Purchase {0} ({1}): {2}", data.id, data.productId, isPaid ? "paid" : "unpaid"));
            return isPaid;
        }
    }
}
