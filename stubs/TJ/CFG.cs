// Stand-in for the TJ SDK's remote config (TJ.CFG): always synced, ads not shielded, no remote values.
using System;

namespace TJ.CFG
{
    public static class Api
    {
        public static bool synced
        {
            get { return true; }
        }

        public static bool shield
        {
            get { return false; }
        }

        public static void WaitSync(Action action)
        {
            if (action != null) action();
        }
    }
}
