// Stand-in for UniRx: an observable of engine frames (EveryUpdate), filtered by Where, ended by disposing.
using System;
using UnityEngine;

namespace UniRx
{
    public interface IObservable<T>
    {
        /// <summary>
        /// Subscribe takes only an onNext action here, while UniRx's interface takes an IObserver
        /// and its Action overloads are extension methods.
        /// </summary>
        IDisposable Subscribe(Action<T> onNext);
    }

    public static class Observable
    {
        // Emits once per engine step, counting from 0 for each subscription.
        public static IObservable<long> EveryUpdate()
        {
            return new EveryUpdateObservable();
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new WhereObservable<T>(source, predicate);
        }

        private class EveryUpdateObservable : IObservable<long>
        {
            public IDisposable Subscribe(Action<long> onNext)
            {
                return new StepSubscription(onNext);
            }
        }

        private class StepSubscription : IDisposable
        {
            private readonly Action<long> m_OnNext;
            private long m_Count;

            public StepSubscription(Action<long> onNext)
            {
                m_OnNext = onNext;
                EngineLoop.onStep += OnStep;
            }

            private void OnStep(float deltaTime)
            {
                m_OnNext(m_Count++);
            }

            public void Dispose()
            {
                EngineLoop.onStep -= OnStep;
            }
        }

        private class WhereObservable<T> : IObservable<T>
        {
            private readonly IObservable<T> m_Source;
            private readonly Func<T, bool> m_Predicate;

            public WhereObservable(IObservable<T> source, Func<T, bool> predicate)
            {
                m_Source = source;
                m_Predicate = predicate;
            }

            public IDisposable Subscribe(Action<T> onNext)
            {
                return m_Source.Subscribe(value =>
                {
                    if (m_Predicate(value))
                    {
                        onNext(value);
                    }
                });
            }
        }
    }
}
