using UnityEngine;
using System;

namespace SydaTia.Game
{
    public class TestUniRx : MonoBehaviour {

        /// <summary>
        /// method delegate
        /// </summary>
        /// <param name="args"></param>
        private delegate void PrintFunc(long args);
        /// <summary>
        /// uniRx observable stream 
        /// </summary>
        UniRx.IObservable<long> m_Observable;

        /// <summary>
        /// With several handlers attached, invoking keyEvent returns only the last handler's bool.
        /// </summary>
        private event KeyEvent keyEvent;
        private delegate bool KeyEvent(KeyCode key);

        PrintFunc printFunc;

        System.Array keycodeArray;

        float timeSinceStart;


    }
}
