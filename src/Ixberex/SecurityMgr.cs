using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Checks that the running build is the one that was shipped. A failed check is logged; it
    /// does not stop the start.
    /// </summary>
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            if (Application.genuineCheckAvailable && !Application.genuine)
            {
                Log.e("SecurityMgr: the build was changed after it was made");
            }
        }
    }
}
