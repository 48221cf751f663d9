using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Checks that the running build is the one that was shipped. A failed check is logged; it
    /// does not stop the start.
    /// </summary>
    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        private bool m_IsGenuine = true;

        public bool isGenuine
        {
            get { return m_IsGenuine; }
        }

        public void DoSecurityChecker()
        {
            m_IsGenuine = !Application.genuineCheckAvailable || Application.genuine;
            if (!m_IsGenuine)
            {
                Log.e("SecurityMgr: the build was changed after it was made");
            }
        }
    }
}
