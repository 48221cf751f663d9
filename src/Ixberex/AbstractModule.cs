using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A module component on the game object (GameMgr.S.AddCom). OnComAwake runs on Awake.
    /// </summary>
    public class AbstractModule : MonoBehaviour
    {
        private void Awake()
        {
            OnComAwake();
        }

        protected virtual void OnComAwake()
        {
        }
    }
}
