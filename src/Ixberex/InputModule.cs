using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Checks the back key each frame and hands it to the open panels through UIMgr.
    /// </summary>
    public class InputModule : AbstractModule
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TMonoSingleton<UIMgr>.S.OnBackKeyDown();
            }
        }
    }
}
