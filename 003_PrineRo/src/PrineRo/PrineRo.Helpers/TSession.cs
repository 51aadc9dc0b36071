using System;

namespace PrineRo.Helpers
{
    // Session gate: true while the last activity (FinUPIData.setOlderDate) is less than TimeoutMinutes old.
    public static class TSession
    {
        public static int TimeoutMinutes = 5;

        public static bool sessionTimeOut(DateTime lastActivity) => DateTime.Now - lastActivity < TimeSpan.FromMinutes(TimeoutMinutes);
    }
}
