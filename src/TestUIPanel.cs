/*
 * Sample panel that logs from the callbacks it passes to OnStart and OnEnd, and logs when
 * TestMethod is called.
 */
using UnityEngine;

public class TestUIPanel : BasePanel
{

    public override void OnEnter()
    {
        OnStart(() =>
        {
            Debug.Log("OnEnter");
        });
    }
    public override void OnExit()
    {
        OnEnd(() =>
        {
            Debug.Log("OnExit");
        });
    }
    public void TestMethod()
    {
        Debug.Log("TestMethod");
    }
}
