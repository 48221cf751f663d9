/*
 * Binds one key to a callback by subscribing to UniRx's per-frame stream, filtered to frames where
 * the key went down. The subscription is kept in a single static field.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;

namespace SydaTia.Game
{
    public static class MyTestBehaviour
    {
        public static IDisposable disposable;
        public static void BindingKeycodeEvent( KeyCode key, Action<long> value)
        {
            // The long passed to the callback is the value emitted by EveryUpdate.
            disposable = Observable.EveryUpdate().Where(_ => Input.GetKeyDown(key)).Subscribe(value);
        }
        public static void ReBinding(KeyCode key, Action<long> value)
        {
            // Disposing the current subscription first leaves only the new one tracked and
            // running.
            BreakBinding();
            BindingKeycodeEvent(key,value);
        }
        public static void BreakBinding()
        {
            Debug.LogError("Breaked");
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
