// Stand-in for the TJ SDK's billing service (TJ.IAP): always unpaid, nothing is ever bought or found.
using UnityEngine;

namespace TJ.IAP
{
    public class Product
    {
        public float price;
    }

    public class Param
    {
        public CallbackInfo cbi;
        public Product product = new Product();
    }

    public static class Api
    {
        public static void Purchase(Param param)
        {
            Debug.Log("IAP.Purchase: Failure (no billing)");
            if (param.cbi != null) param.cbi.Run(EventType.Failure);
        }

        public static void Consume(Param param)
        {
            Debug.Log("IAP.Consume: Failure (no billing)");
            if (param.cbi != null) param.cbi.Run(EventType.Failure);
        }

        public static void QueryAll(Param param)
        {
            Debug.Log("IAP.QueryAll: no purchases found");
        }
    }
}
