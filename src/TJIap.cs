/*
 * Static wrapper over the TJ.IAP purchase, query and consume calls; each logs a warning before
 * forwarding. Its Param exposes the key-translating CallbackInfo in place of the base container.
 */
using UnityEngine;

public static class TJIap
{
    public class Param : TJ.IAP.Param
    {
        new public CallbackInfo cbi
        {
            get
            {
                if (!(base.cbi is CallbackInfo))
                    base.cbi = new CallbackInfo();
                return base.cbi as CallbackInfo;
            }
        }
    }

    public static void Purchase(Param param)
    {
        Debug.LogWarning("TJIap.Purchase");
        // A positive testPrice overwrites the product price in the caller's Param before the
        // purchase is sent. At the default of 0, prices are left as they are.
        if (TJCfg.testPrice > 0)
        {
            param.product.price = TJCfg.testPrice;
        }
        TJ.IAP.Api.Purchase(param);
    }

    public static void QueryAll(Param param)
    {
        Debug.LogWarning("TJIap.QueryAll");
        TJ.IAP.Api.QueryAll(param);
    }

    public static void Consume(Param param)
    {
        Debug.LogWarning("TJIap.Consume");
        TJ.IAP.Api.Consume(param);
    }
}
