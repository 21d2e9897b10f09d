/*
 * Wraps the base callback registry so that every Get, Set, Add and Run overload, for zero to four
 * arguments, first passes its key through E2E and then calls the base member of the same shape. A
 * key of type TJ.DevKit.EventType is turned into its TJ.EventType counterpart, and any other key
 * passes through unchanged. Callers can therefore register and fire a callback with either enum
 * and reach the same base entry. The members hide the base ones with new, so the key translation
 * happens only when the object is used through this type.
 */
using System;
using System.Collections;

public class CallbackInfo : TJ.CallbackInfo
{
    // 回调存储
    Hashtable callbacks1 = new Hashtable();
    Hashtable callbacks2 = new Hashtable();
    Hashtable callbacks3 = new Hashtable();
    Hashtable callbacks4 = new Hashtable();

    #region 0个参数的回调
    /// <summary>
    /// Each overload below has the same two steps: translate the key with E2E, then forward the key
    /// and any arguments to the base member.
    /// </summary>
    new public Action Get(object key)
    {
        return base.Get(E2E(key));
    }

    new public void Set(object key, Action value)
    {
        base.Set(E2E(key), value);
    }

    new public void Add(object key, Action value)
    {
        base.Add(E2E(key), value);
    }

    new public void Run(object key)
    {
        base.Run(E2E(key));
    }
    #endregion

    #region 1个参数的回调
    new public Action<T1> Get<T1>(object key)
    {
        return base.Get<T1>(E2E(key));
    }

    new public void Set<T1>(object key, Action<T1> value)
    {
        base.Set<T1>(E2E(key), value);
    }

    new public void Add<T1>(object key, Action<T1> value)
    {
        base.Add<T1>(E2E(key), value);
    }

    new public void Run<T1>(object key, T1 t1)
    {
        base.Run<T1>(E2E(key), t1);
    }
    #endregion

    #region 2个参数的回调
    new public Action<T1, T2> Get<T1, T2>(object key)
    {
        return base.Get<T1, T2>(E2E(key));
    }

    new public void Set<T1, T2>(object key, Action<T1, T2> value)
    {
        base.Set<T1, T2>(E2E(key), value);
    }

    new public void Add<T1, T2>(object key, Action<T1, T2> value)
    {
        base.Add<T1, T2>(E2E(key), value);
    }

    new public void Run<T1, T2>(object key, T1 t1, T2 t2)
    {
        base.Run<T1, T2>(E2E(key), t1, t2);
    }
    #endregion

    #region 3个参数的回调
    new public Action<T1, T2, T3> Get<T1, T2, T3>(object key)
    {
        return base.Get<T1, T2, T3>(E2E(key));
    }

    new public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value)
    {
        base.Set<T1, T2, T3>(E2E(key), value);
    }

    new public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value)
    {
        base.Add<T1, T2, T3>(E2E(key), value);
    }

    new public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
    {
        base.Run<T1, T2, T3>(E2E(key), t1, t2, t3);
    }
    #endregion

    #region 4个参数的回调
    new public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key)
    {
        return base.Get<T1, T2, T3, T4>(E2E(key));
    }

    new public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
    {
        base.Set<T1, T2, T3, T4>(E2E(key), value);
    }

    new public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value)
    {
        base.Add<T1, T2, T3, T4>(E2E(key), value);
    }

    new public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        base.Run<T1, T2, T3, T4>(E2E(key), t1, t2, t3, t4);
    }

    #endregion

    /// <summary>
    /// Turns DevKit event keys into base event keys so that both forms address one entry. For
    /// example, TJ.DevKit.EventType.点击 comes back as TJ.EventType.Click.
    /// </summary>
    object E2E(object key)
    {
        // A key that is not a DevKit event, such as a string, is returned as is, so arbitrary keys
        // can sit beside event keys.
        if ((key is TJ.DevKit.EventType) == false)
        {
            return key;
        }
        switch ((TJ.DevKit.EventType)key)
        {
            case TJ.DevKit.EventType.点击: return TJ.EventType.Click;
            case TJ.DevKit.EventType.关闭: return TJ.EventType.Close;
            case TJ.DevKit.EventType.曝光: return TJ.EventType.Expose;

            case TJ.DevKit.EventType.没有广告: return TJ.EventType.NoAds;
            case TJ.DevKit.EventType.发放奖励: return TJ.EventType.Reward;
            case TJ.DevKit.EventType.不发奖励: return TJ.EventType.NoReward;

            case TJ.DevKit.EventType.成功: return TJ.EventType.Success;
            case TJ.DevKit.EventType.失败: return TJ.EventType.Failure;
            case TJ.DevKit.EventType.错误: return TJ.EventType.Error;
            case TJ.DevKit.EventType.取消: return TJ.EventType.Cancel;
            case TJ.DevKit.EventType.结束: return TJ.EventType.Complete;
            case TJ.DevKit.EventType.统计: return TJ.EventType.Statistic;
        }
        // A DevKit value with no case in the switch reaches this line untranslated, so its
        // callbacks are keyed by the DevKit value itself and not by a TJ.EventType.
        return key;
    }
}
