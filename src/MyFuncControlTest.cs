/*
 * Declares a component with a serialized array of toggles set in the Inspector, and no logic that
 * uses them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class MyFuncControlTest : MonoBehaviour {
        #region Test
        [SerializeField]
        Toggle[] toggles;
        #endregion


    }
}
