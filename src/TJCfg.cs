/*
 * Static configuration front. Sync state and the ad shield flag come from TJ.CFG, module switches
 * live in a local dictionary, and online parameters are parsed from the onlineParam JSON string.
 * Modules count as on unless explicitly stored as off. GetOnlineParam turns a list of key/value
 * objects into a single JSON object and maps it onto T. It returns a fresh T when the string is
 * empty or parsing fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

public static class TJCfg
{
    public enum ModuleType
    {
        hutui,
        wugan,
        lockscreen,
        gdt,
        yixin,
        taokouling,
    }

    //测试价格，调试阶段用，默认为0，不生效
    public static float testPrice = 0;

    public static bool config
    {
        get
        {
            return TJ.CFG.Api.synced;
        }
    }

    public static string onlineParam;

    public static bool adOpen
    {
        get
        {
            return TJ.CFG.Api.shield == false;
        }
    }

    /// <summary>
    /// 获取模块状态
    /// </summary>
    /// <returns><c>true</c>, 打开模块<c>false</c>, 关闭模块.</returns>
    /// <param name="type">模块类型</param>
    public static bool GetModuleState(ModuleType type)
    {
        return GetModuleState(type.ToString());
    }

    /// <summary>
    /// 获取模块状态
    /// </summary>
    /// <returns><c>true</c>, 打开模块<c>false</c>, 关闭模块.</returns>
    /// <param name="type">模块类型</param>
    public static bool GetModuleState(string type)
    {
        // An unknown module counts as on. Any stored state other than exactly "off" also counts as
        // on, including "OFF" since the comparison is case-sensitive.
        return moduleStates.ContainsKey(type) == false || moduleStates[type] != "off";
    }

    static Dictionary<string, string> moduleStates = new Dictionary<string, string>();

    /// <summary>
    /// 设置模块状态
    /// </summary>
    /// <param name="type">模块类型</param>
    /// <param name="state">模块状态(on或off)</param>
    public static void SetModuleState(string type, string state)
    {
        moduleStates[type] = state;
    }

    /// <summary>
    /// 获取配置参数
    /// </summary>
    /// <returns>配置参数</returns>
    public static T GetOnlineParam<T>() where T : new()
    {
        if (string.IsNullOrEmpty(onlineParam) == false)
        {
            try
            {
                Dictionary<object, object> dict = new Dictionary<object, object>();
                // Expects input such as [{"key":"a","value":1}], which becomes {"a":1} before
                // being mapped onto T's members. A later duplicate key overwrites an earlier one.
                foreach (IDictionary item in JsonConvert.DeserializeObject<IList<IDictionary>>(onlineParam))
                {
                    dict[item["key"]] = item["value"];
                }
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(dict));
            }
            catch (Exception e)
            {
                // Errors are logged, and execution falls through to return a default T instead of
                // throwing.
                Debug.LogException(e);
            }
        }
        return new T();
    }

    /// <summary>
    /// 等待配置数据同步成功
    /// </summary>
    /// <param name="action">委托.</param>
    public static void WaitForData(Action action)
    {
        TJ.CFG.Api.WaitSync(action);
    }
}
