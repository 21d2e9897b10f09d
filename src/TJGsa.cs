/*
 * Static pass-through to TJ.GSA: every method hands its Param to the API member of the same name.
 * The string overload of Event wraps the id in a new Param. Param declares no members of its own,
 * so it carries exactly the base fields.
 */
using UnityEngine;

public static class TJGsa
{
    public class Param : TJ.GSA.Param
    {

    }

    public static void Event(string id)
    {
        // Only id is set here; every other field keeps its default value.
        Event(new Param()
        {
            id = id
        });
    }

    public static void Event(Param param)
    {
        TJ.GSA.Api.Event(param);
    }

    public static void EventBegin(Param param)
    {
        TJ.GSA.Api.EventBegin(param);
    }

    public static void EventEnd(Param param)
    {
        TJ.GSA.Api.EventEnd(param);
    }

    public static void PageBegin(Param param)
    {
        TJ.GSA.Api.PageBegin(param);
    }

    public static void PageEnd(Param param)
    {
        TJ.GSA.Api.PageEnd(param);
    }

    public static void LevelStart(Param param)
    {
        TJ.GSA.Api.LevelStart(param);
    }

    public static void LevelFinish(Param param)
    {
        TJ.GSA.Api.LevelFinish(param);
    }

    public static void LevelFail(Param param)
    {
        TJ.GSA.Api.LevelFail(param);
    }

    public static void Pay(Param param)
    {
        TJ.GSA.Api.Pay(param);
    }

    public static void Buy(Param param)
    {
        TJ.GSA.Api.Buy(param);
    }

    public static void Use(Param param)
    {
        TJ.GSA.Api.Use(param);
    }

    public static void Bonus(Param param)
    {
        TJ.GSA.Api.Bonus(param);
    }
}
