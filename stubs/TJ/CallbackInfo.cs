// Stand-in for the TJ SDK's CallbackInfo: a keyed store of callbacks with 0 to 4 arguments.
using System;
using System.Collections.Generic;

namespace TJ
{
    public class CallbackInfo
    {
        // One slot per key and delegate type, so callbacks of different arities under one key stay apart.
        readonly Dictionary<(object, Type), Delegate> callbacks = new Dictionary<(object, Type), Delegate>();

        D Find<D>(object key) where D : Delegate
        {
            return callbacks.TryGetValue((key, typeof(D)), out var d) ? (D)d : null;
        }

        void Put<D>(object key, D value) where D : Delegate
        {
            callbacks[(key, typeof(D))] = value;
        }

        void Join<D>(object key, D value) where D : Delegate
        {
            callbacks[(key, typeof(D))] = Delegate.Combine(Find<D>(key), value);
        }

        public Action Get(object key) { return Find<Action>(key); }
        public void Set(object key, Action value) { Put(key, value); }
        public void Add(object key, Action value) { Join(key, value); }
        public void Run(object key) { Get(key)?.Invoke(); }

        public Action<T1> Get<T1>(object key) { return Find<Action<T1>>(key); }
        public void Set<T1>(object key, Action<T1> value) { Put(key, value); }
        public void Add<T1>(object key, Action<T1> value) { Join(key, value); }
        public void Run<T1>(object key, T1 t1) { Get<T1>(key)?.Invoke(t1); }

        public Action<T1, T2> Get<T1, T2>(object key) { return Find<Action<T1, T2>>(key); }
        public void Set<T1, T2>(object key, Action<T1, T2> value) { Put(key, value); }
        public void Add<T1, T2>(object key, Action<T1, T2> value) { Join(key, value); }
        public void Run<T1, T2>(object key, T1 t1, T2 t2) { Get<T1, T2>(key)?.Invoke(t1, t2); }

        public Action<T1, T2, T3> Get<T1, T2, T3>(object key) { return Find<Action<T1, T2, T3>>(key); }
        public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value) { Put(key, value); }
        public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value) { Join(key, value); }
        public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3) { Get<T1, T2, T3>(key)?.Invoke(t1, t2, t3); }

        public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key) { return Find<Action<T1, T2, T3, T4>>(key); }
        public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) { Put(key, value); }
        public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) { Join(key, value); }
        public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4) { Get<T1, T2, T3, T4>(key)?.Invoke(t1, t2, t3, t4); }
    }
}
