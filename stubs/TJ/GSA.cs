// Stand-in for the TJ SDK's analytics service (TJ.GSA): every call prints its id and parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TJ.GSA
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }

    public static class Api
    {
        static void Print(string call, Param param)
        {
            Debug.Log("GSA." + call + ": " + param.id + " {" + string.Join(", ", param.dic.Select(kv => kv.Key + "=" + kv.Value)) + "}");
        }

        public static void Event(Param param) { Print("Event", param); }
        public static void EventBegin(Param param) { Print("EventBegin", param); }
        public static void EventEnd(Param param) { Print("EventEnd", param); }
        public static void PageBegin(Param param) { Print("PageBegin", param); }
        public static void PageEnd(Param param) { Print("PageEnd", param); }
        public static void LevelStart(Param param) { Print("LevelStart", param); }
        public static void LevelFinish(Param param) { Print("LevelFinish", param); }
        public static void LevelFail(Param param) { Print("LevelFail", param); }
        public static void Pay(Param param) { Print("Pay", param); }
        public static void Buy(Param param) { Print("Buy", param); }
        public static void Use(Param param) { Print("Use", param); }
        public static void Bonus(Param param) { Print("Bonus", param); }
    }
}
