using System;

namespace PrineRo.Helpers
{
    // Session gate: true while the last activity (FinUPIData.setOlderDate) is less than TimeoutSeconds old (5 minutes; env PRINERO_SESSION_SECONDS overrides).
    public static class TSession
    {
        public static int TimeoutSeconds = int.TryParse(Environment.GetEnvironmentVariable("PRINERO_SESSION_SECONDS"), out var s) && s > 0 ? s : 300;

        public static bool sessionTimeOut(DateTime lastActivity) => DateTime.Now - lastActivity < TimeSpan.FromSeconds(TimeoutSeconds);
    }
}
