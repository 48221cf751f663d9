/*
 * Button row whose restore click only writes a log entry; the listener is attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class IosRestoreItem : MonoBehaviour
    {
        public Button m_RestoreBtn;
        
        void Start()
        {
            m_RestoreBtn.onClick.AddListener(OnClickRestore);
        }

        void OnClickRestore()
        {
            Log.e("OnClickRestore");
        }
    }
}
